/*
 * Destroys its GameObject once lifetime seconds have passed since Start.
 */
using System.Collections;
using UnityEngine;

public class DestroyObjectOverTime : MonoBehaviour
{
	public float lifetime;

	private void Start()
	{
		StartCoroutine(TimeDestroy(lifetime));
	}

	private IEnumerator TimeDestroy(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
