/*
 * Leaves the menu for the CustomMap scene: sends BackToMenu, records the scene, disables the event
 * system against further clicks, and resets loading flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LoadSceneCustomMap : MonoBehaviour {

	[SerializeField]
	private Transform eventSystem;

	public void OnClickLoadCustomMap()
	{	
		EventHandler.Instance.BackToMenu.Send();
		Infor.currentScene = CurrentScene.CustomMap;
		eventSystem.gameObject.SetActive(false);
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		SceneManager.LoadScene("CustomMap");
	}
}
