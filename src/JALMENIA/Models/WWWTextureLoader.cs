using UnityEngine;
using System.Collections;
using System;

namespace JALMENIA.Models
{
	/// <summary>
	/// Downloads one texture through WWW, calls back and destroys itself, so each load needs a
	/// fresh loader. A failed download is logged and called back with null.
	/// </summary>
	public class WWWTextureLoader : MonoBehaviour
	{
		public event Action<Texture2D> OnLoad;

		public static WWWTextureLoader Create()
		{
			return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
		}

		public void LoadTexture(string url)
		{
			StartCoroutine(Load(url));
		}

		private IEnumerator Load(string url)
		{
			WWW www = new WWW(url);
			yield return www;
			if (www.error != null)
			{
				Debug.LogWarning("Texture download failed: " + www.error);
			}
			if (OnLoad != null)
			{
				OnLoad(www.error == null ? www.texture : null);
			}
			Destroy(gameObject);
		}
	}
}
