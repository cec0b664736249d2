using UnityEngine;
using System.Collections;
using System;

namespace JALMENIA.Models
{
	/// <summary>
	/// Loads one prefab from Resources in the background, calls back with it (null when there is
	/// none) and destroys itself.
	/// </summary>
	public class PrefabAsyncLoader : MonoBehaviour
	{
		public event Action<GameObject> ObjectLoadedAction;

		public static PrefabAsyncLoader Create()
		{
			return new GameObject("PrefabAsyncLoader").AddComponent<PrefabAsyncLoader>();
		}

		public void LoadAsync(string localPath)
		{
			StartCoroutine(Load(localPath));
		}

		private IEnumerator Load(string localPath)
		{
			ResourceRequest request = Resources.LoadAsync(localPath);
			yield return request;
			if (ObjectLoadedAction != null)
			{
				ObjectLoadedAction(request.asset as GameObject);
			}
			Destroy(gameObject);
		}
	}
}
