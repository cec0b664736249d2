using UnityEngine;
using UnityEngine.Networking;
using DarkTonic.MasterAudio;

public class BaseScript : GARLAVIOTankBase {
	private tk2dSpriteAnimator anim;
	private BoxCollider2D BoxCol;

	// Use this for initialization
	void Start () {
		this.anim = GetComponent<tk2dSpriteAnimator>();
		this.BoxCol = GetComponent<BoxCollider2D>();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if( col.gameObject.tag == "Bullet" || col.gameObject.tag == "bulletPlayer"){
			MasterAudio.PlaySound("big_explode");
			this.CallRpcBaseToDead();
			// Disabling the collider stops later bullets from triggering game over again while the
			// destroy animation plays.
			this.BoxCol.enabled = false;
			this.anim.Play("BaseDestroy");
			Destroy(col.gameObject);
			// The device only vibrates when the setting is 1.
			if(GameData.Instate.Vibration == 1){
				Vibration.Vibrate(40);
			}
		}
	}
	
	[ClientRpc]
	void RpcBaseToDead () {
		GameData.Instate.GameOver();
	}
}
