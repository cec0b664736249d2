/*
 * When a player touches it, this pickup calls ItemSingleton's ItemStrong; when an enemy touches
 * it, it calls GameData's StrongBaseByEnemy. Both cases play a sound and remove the pickup.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ShovelItem : MonoBehaviour {

	public GameObject BaseBrick;
	public GameObject BaseRock;
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor" ){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
			ItemSingleton.Instance.ItemStrong();
		}

		if(col.gameObject.tag == "Enemy" ){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
			GameData.Instate.StrongBaseByEnemy();
		}
	}
}
