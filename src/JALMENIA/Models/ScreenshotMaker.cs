/*
 * Captures the screen once. Create builds a GameObject that survives scene loads, and
 * GetScreenshot starts a coroutine that copies the whole screen into an RGB24 texture at the end
 * of the frame, passes it to OnScreenshotReady, then destroys the maker.
 */
using UnityEngine;
using System.Collections;
using System;

namespace JALMENIA.Models
{
	public class ScreenshotMaker : MonoBehaviour 
	{
		private static Action<Texture2D> _texAL;

		public Action<Texture2D> OnScreenshotReady = (a) => { };


		public static ScreenshotMaker Create ()
		{
			return new GameObject ("ScreenshotMaker").AddComponent<ScreenshotMaker>();
		}

		private void Awake () 
		{
			DontDestroyOnLoad (gameObject);
		}

		public void GetScreenshot () 
		{
			StartCoroutine (SaveScreenshot ());
		}


		private IEnumerator SaveScreenshot () 
		{
			//Just wait for the very end of the frame
			yield return new WaitForEndOfFrame();

			int w = Screen.width;
			int h = Screen.height;
			Texture2D tex = new Texture2D(w, h, TextureFormat.RGB24, false);
			//Take screenshot from the current camera render
			tex.ReadPixels(new Rect(0, 0, w, h), 0, 0);
			// ReadPixels fills the texture's pixel data, and Apply commits it so the texture can
			// be used for rendering.
			tex.Apply();

			if(OnScreenshotReady != null) {
				OnScreenshotReady.Invoke (tex);
			}
			// The maker is gone after one capture, so each screenshot needs a new Create call.
			Destroy(gameObject);
		}
	}
}
