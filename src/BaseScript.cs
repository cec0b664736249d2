/*
 * Destroys the player's base when a bullet hits it: on a trigger hit by an object tagged "Bullet"
 * or "bulletPlayer" it plays an explosion, sends the base-dead RPC, disables its collider, plays
 * the destroy animation, deletes the bullet and, if enabled, vibrates the device. Clients that
 * receive the RPC call GameData.Instate.GameOver. The static constructor links the RPC id to
 * InvokeRpcRpcBaseToDead so that incoming messages reach the right handler.
 */
using UnityEngine;
using UnityEngine.Networking;
using DarkTonic.MasterAudio;

public class BaseScript : GARLAVIOTankBase {
	private tk2dSpriteAnimator anim;
	private BoxCollider2D BoxCol;

	private static int kRpcRpcBaseToDead;

	// Use this for initialization
	void Start () {
		this.anim = GetComponent<tk2dSpriteAnimator>();
		this.BoxCol = GetComponent<BoxCollider2D>();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if( col.gameObject.tag == "Bullet" || col.gameObject.tag == "bulletPlayer"){
			MasterAudio.PlaySound("big_explode");
			this.CallRpcBaseToDead();
			// With the trigger collider disabled, later bullets raise no further OnTriggerEnter2D,
			// so the RPC goes out once.
			this.BoxCol.enabled = false;
			this.anim.Play("BaseDestroy");
			Destroy(col.gameObject);
			if(GameData.Instate.Vibration == 1){
				Vibration.Vibrate(40);
			}
		}
	}
	
	[ClientRpc]
	void RpcBaseToDead () {
		GameData.Instate.GameOver();
	}

	private void UNetVersion()
	{
	}

	protected static void InvokeRpcRpcBaseToDead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcBaseToDead called on server.");
		}
		else
		{
			((BaseScript)obj).RpcBaseToDead();
		}
	}

	public void CallRpcBaseToDead()
	{
		// On a client this only logs and returns, so only the server can end the game this way.
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcBaseToDead called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcBaseToDead);
		// Receivers use the RPC id and this netId to find the handler and the matching object.
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcBaseToDead");
	}

	static BaseScript()
	{
		kRpcRpcBaseToDead = -1113658543;
		NetworkBehaviour.RegisterRpcDelegate(typeof(BaseScript), kRpcRpcBaseToDead, InvokeRpcRpcBaseToDead);
		NetworkCRC.RegisterBehaviour("BaseScript", 0);
	}
}
