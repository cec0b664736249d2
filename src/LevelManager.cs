using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class LevelManager : GARLAVIOTankBase {
	private const int NumbersTank = 20;
	private static int kRpcRpcVictory;
	/// <summary>
	/// The enemy prefab of each type, in the order of the map's counts.
	/// </summary>
	[SerializeField]
	private NetworkIdentity[] enemyTypes;
	[SerializeField]
	private Vector3[] spawnPoints;
	[SerializeField]
	private float spawnTime;
	// Use this for initialization
	void Start () {
		// A new round counts its kills from zero, whether it came through StartGame or NextLevel.
		GameData.Instate.NumbersEnemy = 0;
		GameData.Instate.NumbersEnemyChangeNotification += NumbersEnemyChange;
		if (isServer) {
			StartCoroutine(SpawnEnemies());
		}
	}

	/// <summary>
	/// Spawns the map's enemies one every spawnTime, type by type: Infor.iCountType holds how many of
	/// each type and Infor.iCountLevelTank their level, 1 to 5, both read from the map by NewBoard.
	/// </summary>
	IEnumerator SpawnEnemies () {
		int spawned = 0;
		for (int type = 0; type < enemyTypes.Length; type++) {
			for (int i = 0; i < Infor.iCountType[type]; i++) {
				yield return new WaitForSeconds(spawnTime);
				GameObject enemy = Instantiate(enemyTypes[type], spawnPoints[spawned++ % spawnPoints.Length], Quaternion.identity);
				enemy.GetComponent<Enemy>().LevelNumber = Infor.iCountLevelTank[type] - 1;
			}
		}
	}
	
	void OnDestroy(){
		// Unsubscribing stops GameData from calling this handler after the manager is gone.
		GameData.Instate.NumbersEnemyChangeNotification -= NumbersEnemyChange;
	}

	void NumbersEnemyChange(int numbersEnemy){
		// Victory fires on every change at or above 20, not just the first.
		if(numbersEnemy >= NumbersTank ){
			CallRpcVictory();
		}
	}

	[ClientRpc]
	void RpcVictory () {
		GameData.Instate.Victory();
	}

	private void UNetVersion()
	{
	}

	protected static void InvokeRpcRpcVictory(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcVictory called on server.");
		}
		else
		{
			((LevelManager)obj).RpcVictory();
		}
	}

	public void CallRpcVictory()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcVictory called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcVictory);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcVictory");
	}

	static LevelManager()
	{
		kRpcRpcVictory = 1765289231;
		NetworkBehaviour.RegisterRpcDelegate(typeof(LevelManager), kRpcRpcVictory, InvokeRpcRpcVictory);
		NetworkCRC.RegisterBehaviour("LevelManager", 0);
	}
}
