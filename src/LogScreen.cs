/*
 * Reports a screen name to MyGA once when the component starts. If UseSceneName is set, the active
 * scene's name replaces the inspector value first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogScreen : MonoBehaviour {
	public string ScreenName;
	private long FromStart;
	public bool UseSceneName = true;

	// Use this for initialization
	void Start () {
		if (UseSceneName)
		{
			ScreenName = SceneManager.GetActiveScene ().name;
		}
		MyGA.ReportScreen (ScreenName);
	}
}
