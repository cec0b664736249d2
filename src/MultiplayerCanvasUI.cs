/*
 * Connects the MultiplayerUI base's message handlers to the home screen buttons in
 * BtnFooterHomeScreen. Campaign starts single-player mode and hides both name labels. Multiplayer
 * starts only with a local network connection, and joining a host moves to the mission list with
 * both player names filled in. Most overrides only call the base.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MultiplayerCanvasUI : MultiplayerUI
{
	[SerializeField]
	private BtnFooterHomeScreen managerBtn;
	[SerializeField]
	private GameObject nameP1;
	[SerializeField]
	private GameObject nameP2;
	[SerializeField]
	private Text namePlayer2;
	[SerializeField]
	private Text namePlayer1;
	[SerializeField]
	private GameObject objDisconnect;
	[SerializeField]
	private Text textMessage;

	protected override void OnMessage_ClientConnectedServer(string value)
	{
		base.OnMessage_ClientConnectedServer(value);
		textMessage.text = value;
	}

	protected override void OnMessage_StartHost()
	{
		base.OnMessage_StartHost();
	}

	protected override void BackToMenu()
	{
		base.BackToMenu();
	}

	protected override void OnMessage_ConnectedToHost(string value)
	{
		base.OnMessage_ConnectedToHost(value);
		managerBtn.ConnectToHostInMision();
		namePlayer2.text = value;
		namePlayer1.text = GameData.Instate.NamePlayer;
	}

	protected override void StartSinglePlayerMode()
	{
		base.StartSinglePlayerMode();
	}

	protected override void StartMultiPlayerMode()
	{
		base.StartMultiPlayerMode();
	}
	
	protected override void StartGame()
	{
		base.StartGame();
	}

	public void OnClickPlayCampaign()
	{
		Infor.isPlayedSingle = true;
		managerBtn.OnClickCampain();
		StartSinglePlayerMode();
		nameP1.SetActive(false);
		nameP2.SetActive(false);
	}

	public void OnClickPlayMulti()
	{
		Infor.isPlayedSingle = false;
		managerBtn.OnClickMultiHideHome();
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		// Home is already hidden here, so on mobile data or with no network the disconnect popup
		// is the only thing shown until OnClickOkDisconnect brings home back.
		if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			objDisconnect.SetActive(true);
		}
		else
		{
			managerBtn.OnClickMultiShowMulti();
			StartMultiPlayerMode();
			nameP1.SetActive(true);
			nameP2.SetActive(true);
		}
	}
	
	public void OnClickStart()
	{	
		StartGame();
	}

	public void OnClickBackToMenu()
	{
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		StartCoroutine(WaitToBackMenu());
	}

	public void OnClickOkDisconnect()
	{
		managerBtn.OnClickDisconnect();
		objDisconnect.SetActive(false);
	}

	/// <summary>
	/// The loading flags are set before this 0.4 s wait, so they are already in place when the base
	/// BackToMenu runs.
	/// </summary>
	IEnumerator WaitToBackMenu()
	{
		yield return new WaitForSeconds(0.4f);
		BackToMenu();
	}
}
