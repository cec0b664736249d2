using UnityEngine;
using UnityEngine.Networking;

public class LevelManager : GARLAVIOTankBase {
	private const int NumbersTank = 20;
	// Use this for initialization
	void Start () {
		GameData.Instate.NumbersEnemyChangeNotification += NumbersEnemyChange;
	}
	
	void OnDestroy(){
		// Unsubscribing stops GameData from calling this handler after the manager is gone.
		GameData.Instate.NumbersEnemyChangeNotification -= NumbersEnemyChange;
	}

	void NumbersEnemyChange(int star){
		// Victory fires on every change at or above 20, not just the first.
		if(star >= NumbersTank ){
			CallRpcVictory();
		}
	}

	[ClientRpc]
	void RpcVictory () {
		GameData.Instate.Victory();
	}
}
