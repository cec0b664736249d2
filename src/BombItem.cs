/*
 * A bomb pickup: a player tank touching it triggers GameData's BombEnemy, and an enemy touching it
 * sends that enemy's bomb-player RPC; both cases play sounds and destroy the pickup.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BombItem : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){

		if(col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor"){
			MasterAudio.PlaySound("bonus_taken");
			MasterAudio.PlaySound("enemy_explode");
			Destroy(this.gameObject);
			GameData.Instate.BombEnemy();
		}

		if(col.gameObject.tag == "Enemy"){
			MasterAudio.PlaySound("bonus_taken");
			MasterAudio.PlaySound("big_explode");
			Destroy(this.gameObject);
			col.GetComponent<Enemy>().CallRpcBombPlayer();
		}

	}
}
