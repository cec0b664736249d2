/*
 * A player touching it calls GameData's StunEnemy, and an enemy touching it sends that enemy's
 * stun-player RPC. Each case plays a sound and destroys the pickup.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class StunItem : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col){

		if(col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor"){
			Destroy(this.gameObject);
			MasterAudio.PlaySound("bonus_taken");
			GameData.Instate.StunEnemy();
		}

		// Enemy
		if(col.gameObject.tag == "Enemy" ){

			MasterAudio.PlaySound("bonus_taken");
			col.GetComponent<Enemy>().CallRpcStunPlayer();
			Destroy(this.gameObject);
		}
	}
}
