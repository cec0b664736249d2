/*
 * Waits DelaySeconds after start, then loads SceneName asynchronously in place of the current
 * scene. Destroying this component during the wait stops the coroutine before the load begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {

	public float DelaySeconds;
	public string SceneName;

	// Use this for initialization
	void Start () {
		StartCoroutine (DelayTask ());
	}
	
	IEnumerator DelayTask () {
		yield return new WaitForSeconds (DelaySeconds);

		yield return SceneManager.LoadSceneAsync (SceneName);
	}
}
