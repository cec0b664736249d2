/*
 * Runs the home screen menu. Each button handler hands pairs of Animators, found by name in Start,
 * to ManagerAnimation, which shows the panels being opened and hides the ones being left. Rate
 * opens the store page on Android and iPhone and does nothing on other platforms. More reads a
 * cached JSON list of package ids, or downloads it, and opens a developer page for a random id. A
 * reward video ad is loaded at start and adds coins to GameData when watched.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.IO;
using LitJson;

public class BtnFooterHomeScreen : MonoBehaviour {

	private Animator setting;
	private Animator footerSetting;
	private Animator footerHome;
	private Animator helpPop;
	private Animator home;

	private Animator mission;
	private Animator footerMissionSelect;

	private Animator multiState;
	private Animator footerMultiplay;

	private Animator customMap;
	private Animator footerCustomMap;

	private Animator shop;

	private string[] package;
	private string path;
	private RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// Unity calls this once. The ad load and GfGCMManager setup come first. Every named object
	/// must exist and be active at this point, or GameObject.Find returns null and GetComponent
	/// throws. Infor.isMission decides whether the mission list or the home title opens first.
	/// </summary>
	void Start () 
	{
		RequestRewardBasedVideo();
		GfGCMManager.InitGCM();
		path = Application.persistentDataPath;
		setting = GameObject.Find("SettingPop").GetComponent<Animator>();
		footerSetting =GameObject.Find("FooterSetting").GetComponent<Animator>();
		footerHome =GameObject.Find("FooterHomeScreen").GetComponent<Animator>();
		home = GameObject.Find("TitleHomeScreen").GetComponent<Animator>();
		helpPop = GameObject.Find("HelpPop").GetComponent<Animator>();

		mission =GameObject.Find("Mission").GetComponent<Animator>();
		footerMissionSelect = GameObject.Find("FooterMissionSelect").GetComponent<Animator>();

		multiState = GameObject.Find("MultiState").GetComponent<Animator>();
		footerMultiplay = GameObject.Find("FooterMultiplay").GetComponent<Animator>();

		customMap = GameObject.Find("MissionCustom").GetComponent<Animator>();
		footerCustomMap = GameObject.Find("FooterCustomSelect").GetComponent<Animator>();

		shop = GameObject.Find("ShopBG").GetComponent<Animator>();
		if (Infor.isMission)
		{
			ManagerAnimation.ShowPopup(footerMissionSelect,mission);
		}
		else
		{
			ManagerAnimation.ShowPopup(home,footerHome);
		}
	}
	
	/// <summary>
	/// Handlers share one pattern: the hide callback starts a coroutine that deactivates the hidden
	/// Animators once hiding ends. PressBackToQuit's object is switched off when leaving home and
	/// back on when home returns.
	/// </summary>
	public void OnClickHelp()
	{
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		ManagerAnimation.ShowPopup(helpPop);
		ManagerAnimation.HidePopup(footerHome, home, () => StartCoroutine(ManagerAnimation.DeactiveObj(footerHome, home)));
	}

	public void OnClickSetting()
	{
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		ManagerAnimation.ShowPopup(setting, footerSetting);
		ManagerAnimation.HidePopup(footerHome, null, () => StartCoroutine(ManagerAnimation.DeactiveObj(footerHome, null)));
	}

	public void OnClickBackOfHelp()
	{
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(true);
		ManagerAnimation.ShowPopup(footerHome, home);
		ManagerAnimation.HidePopup(helpPop, null, () => StartCoroutine(ManagerAnimation.DeactiveObj(helpPop, null)));

	}

	public void OnClickBackOfSetting()
	{
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(true);
		ManagerAnimation.ShowPopup(footerHome, null);
		ManagerAnimation.HidePopup(setting, footerSetting, () => StartCoroutine(ManagerAnimation.DeactiveObj(setting, footerSetting)));

	}

	
	public void OnCliCkListCustomMap()
	{
		ManagerAnimation.ShowPopup(customMap, footerCustomMap);
		ManagerAnimation.HidePopup(mission, footerMissionSelect, () => StartCoroutine(ManagerAnimation.DeactiveObj(mission, footerMissionSelect)));

	}
	
	/// <summary>
	/// Only hides the mission panels and resets the loading flags; home is not shown again here.
	/// </summary>
	public void OnClickBackOfMission()
	{
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		ManagerAnimation.HidePopup(mission, footerMissionSelect, () => StartCoroutine(ManagerAnimation.DeactiveObj(mission, footerMissionSelect)));
	}

	public void OnClickBackOfListCustom()
	{
		ManagerAnimation.HidePopup(customMap,footerCustomMap, () =>  StartCoroutine(ManagerAnimation.DeactiveObj(customMap, footerCustomMap)));
		ManagerAnimation.ShowPopup(mission, footerMissionSelect);
	}

	public void OnClickShop()
	{
		ManagerAnimation.ShowPopup(shop);
	}

	public void OnClickBackOfShop()
	{	
		ManagerAnimation.HidePopup(shop, null, () => StartCoroutine(ManagerAnimation.DeactiveObj(shop, null)));
	}

	public void OnClickBackOfMulti()
	{
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		ManagerAnimation.HidePopup(multiState, footerMultiplay, () => StartCoroutine(ManagerAnimation.DeactiveObj(multiState, footerMultiplay)));
	}

	/// <summary>
	/// Shows home without hiding anything, because after a failed network check the multiplayer
	/// panels were never shown.
	/// </summary>
	public void OnClickDisconnect()
	{
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(true);
		ManagerAnimation.ShowPopup(home, footerHome);
	}

	public void ConnectToHostInMision()
	{
		ManagerAnimation.ShowPopup(mission, footerMissionSelect);
		ManagerAnimation.HidePopup(multiState, footerMultiplay, () => StartCoroutine(ManagerAnimation.DeactiveObj(multiState, footerMultiplay)));
	}

	public void OnClickCampain()
	{
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		ManagerAnimation.ShowPopup(footerMissionSelect, mission);
		ManagerAnimation.HidePopup(home, footerHome, () => StartCoroutine(ManagerAnimation.DeactiveObj(home, footerHome)));
	}
	
	/// <summary>
	/// Multiplayer entry is split in two: MultiplayerCanvasUI hides home first and shows the
	/// multiplayer panels only after its network check passes.
	/// </summary>
	public void OnClickMultiHideHome()
	{
		ManagerAnimation.HidePopup(home, footerHome, () => StartCoroutine(ManagerAnimation.DeactiveObj(home, footerHome)));
	}

	public void OnClickMultiShowMulti()
	{
		ManagerAnimation.ShowPopup(multiState, footerMultiplay);
	}

	public void More()
	{
		loadPakage();
	}

	public void Rate()
	{
		if(Application.platform == RuntimePlatform.Android )
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer )
		{
			Application.OpenURL("https://itunes.apple.com/app/id000000000?mt=8");
		}
	}

	/// <summary>
	/// Caches the app list for roughly six hours, counted in whole hours since the year 1, so a list
	/// fetched on another day is fetched again.
	/// </summary>
	public void loadPakage()
	{
		// A missing key reads 0 and forces a download.
		if (PlayerPrefs.GetInt("timeSystem") != 0)
		{
			int currentDate = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerHour);
			int oldTime = PlayerPrefs.GetInt("timeSystem");
			Debug.Log("currentDate: " + currentDate);
			Debug.Log("oldTime: " + oldTime);
			
			// Either sign of the difference counts, so a clock set backwards also refreshes. For
			// example, stored 1000 and now 1007 gives 7 > 6 and downloads, while 1006 gives 6 and
			// reads the cache.
			if ((currentDate - oldTime > 6) || (oldTime - currentDate > 6))
			{
				Debug.Log("update timeSystem: ");
				StartCoroutine(DownloadPackages());
				// The hour is saved as soon as the download starts, so a failed download still
				// restarts the window; inside it, the missing-file branch tries again.
				PlayerPrefs.SetInt("timeSystem", currentDate);		
			}
			else
			{
				if (File.Exists(path + "Server.json"))
				{
					Debug.Log("Exists file ");
					string jsonString = File.ReadAllText(path + "Server.json");
					// Reading the cache opens a page right away, just as a finished download does.
					Processjson(jsonString);
				}
				else
				{
					Debug.Log("not Exists file ");
					StartCoroutine(DownloadPackages());
				}
			}
		}
		else
		{
			Debug.Log("chua co timeSystem: ");
			StartCoroutine(DownloadPackages());
			PlayerPrefs.SetInt("timeSystem", (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerHour));
		}
		
	}

	IEnumerator DownloadPackages()
	{
		string url = "https://drive.google.com/uc?export=download&id=YOUR_FILE_ID";
		WWW www = new WWW (url);
		yield return www;
		// On error only a log is written: no page opens and the cache file keeps its previous
		// contents.
		if (www.error == null)
		{
			Processjson (www.data);
			File.WriteAllBytes(path + "Server.json", www.bytes);
		}
		else 
		{
			Debug.Log ("ERROR: " + www.error);
		}
	}
	 
	void Processjson(string jsonString)
	{
		// Expects a JSON array whose elements each carry a package field; all ids are copied, then
		// one is picked.
		JsonData data = JsonMapper.ToObject(jsonString);
		package = new string[data.Count];
		for (int i = 0; i < data.Count; i++)
		{
			package[i] = data[i]["package"].ToString();
			Debug.Log("package[i]: " + package[i]);
		}
		// Random.Range with int arguments excludes the upper bound, so with 3 entries idx is 0, 1
		// or 2.
		int idx = UnityEngine.Random.Range(0 , package.Length);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=" + package[idx]);
	}
	
	private void RequestRewardBasedVideo()
	{
		string idBannerAdmod = "ca-app-pub-0000000000000000/0000000000";
		// RewardBasedVideoAd.Instance is a shared singleton; each call asks it to load a fresh ad.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, idBannerAdmod);
	}

	public void ShowRewardBasedVideo()
	{
		// If no ad is ready, nothing is shown and a new load is requested, so a later press can
		// succeed.
		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
			Debug.Log("is ShowRewardBasedVideo");
			// Handlers are attached for each showing and removed on close, so repeated showings
			// don't stack subscriptions and grant the reward several times.
			this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		}
		else
		{
			RequestRewardBasedVideo();
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print("User rewarded with: " + amount.ToString() + "--type: " + type);
		Debug.Log("is successfully rewarded watched");
		// The grant is a fixed 100 coins; the reward's type and amount are only logged.
		GameData.Instate.Coin += 100;
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
		this.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		this.rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
	}
}
