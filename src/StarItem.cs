/*
 * A player touching it raises that tank's Star by one, which needs a PlayerController on the
 * touching object. An enemy touching it only removes it.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class StarItem : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Enemy"){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
		}

		if(col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor"){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
			col.gameObject.GetComponent<PlayerController>().Star++;
		}
	}
}
