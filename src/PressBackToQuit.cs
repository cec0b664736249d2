/*
 * Quits on the Escape/back key and exposes the live instance through a static that is set in Awake
 * and cleared in OnDestroy. With ShowAdIfBack on, the first press only sets shownAd and a later
 * press quits.
 */
using UnityEngine;

public class PressBackToQuit : MonoBehaviour
{
	private static PressBackToQuit intitial = null;

	public static PressBackToQuit Intitial {
		get {
			return intitial;
		}
	}

	public bool ShowAdIfBack;
	private bool shownAd;
	// Use this for initialization
	void Awake(){
		intitial = this;
	}

	void Start () {
	}

	void OnDestroy(){
		intitial = null;
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!ShowAdIfBack)
			{ 
				Application.Quit();
				return;
			}
			if(!shownAd)
			{
				shownAd = true;
			}
			else
			{
                Application.Quit();
			}
		}
	}

	public void SetActiveGameobjectQuitApp(bool value)
	{
		// Disabling the component stops Update, so back presses are ignored until it is enabled
		// again.
		enabled = value;
	}

	public void ActiveGameObjectQuitApp()
	{
		SetActiveGameobjectQuitApp(true);
	}
}
