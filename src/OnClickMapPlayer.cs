/*
 * Button handler that switches board creation to player-made maps.
 */
using UnityEngine;

public class OnClickMapPlayer : MonoBehaviour {

	public void ClickMapPlayer()
	{
		Infor.stateCreateBoard = CreateBoardStates.MapPlayer;
	}
}
