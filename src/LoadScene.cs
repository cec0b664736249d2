/*
 * Level button handler: stores the chosen level as a zero-based static index, sets Infor flags for
 * a level load, then starts through the multiplayer canvas.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
	public static int nameLevel;

	public void ClickLoadGame()
	{
		MultiplayerCanvasUI c = FindObjectOfType(typeof(MultiplayerCanvasUI)) as MultiplayerCanvasUI;
		Infor.stateCreateBoard = CreateBoardStates.HomeScreenPlay;
		// LevelOfButton counts from one, so button 1 stores 0.
		nameLevel = transform.GetComponent<ButtonsLevelManager>().LevelOfButton-1;
		Infor.isOpenLoadingPopup = true;
		Infor.currentScene = CurrentScene.Level;
		c.OnClickStart();
	}

}
