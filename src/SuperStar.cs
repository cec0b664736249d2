/*
 * A player touching it has Star set straight to 4, whatever the count was before. An enemy
 * touching it only removes it.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SuperStar : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor"){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
			col.GetComponent<PlayerController>().Star = 4;
		}
		if(col.gameObject.tag == "Enemy"){
			MasterAudio.PlaySound("bonus_taken");
			Destroy(this.gameObject);
		}
	}
}
