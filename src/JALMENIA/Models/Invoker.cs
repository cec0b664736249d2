/*
 * A throwaway GameObject that runs one callback after a delay and then destroys itself.
 */
using System;
using UnityEngine;

namespace JALMENIA.Models
{
	public class Invoker : MonoBehaviour
	{
		private Action _callback;

		public static Invoker Create()
		{
			return new GameObject("Invoker").AddComponent<Invoker>();
		}

		public void StartInvoke(Action callback, float time)
		{
			_callback = callback;
			// Unity calls TimeOut by name after time seconds.
			Invoke("TimeOut", time);
		}

		private void TimeOut()
		{
			if (_callback != null)
			{
				_callback();
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
