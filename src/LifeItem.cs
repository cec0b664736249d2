/*
 * A pickup that adds one life when a player tank touches it. An enemy touching it only plays a
 * sound and removes it.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class LifeItem : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor") {
			MasterAudio.PlaySound("bonus_life");
			GameData.Instate.Life++;
			Destroy(this.gameObject);
		}

		if(col.gameObject.tag == "Enemy" ){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
		}
	}
}
