/*
 * Loops a row of help pages: Next slides the parent left by one page spacing in 0.2 s, and Update
 * moves any page more than two spacings left of center to the row's far end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Help : MonoBehaviour 
{
	[SerializeField]
	private Transform center;
	[SerializeField]
	private Transform listPage;
	private Transform[] pages;
	private float distanceBetweenPage;
	private float rangeOffMove;
	private float[] distancePageToCenter;
	 
	private void Start () 
	{
		int i =0;
		pages = new Transform[listPage.childCount];
		distancePageToCenter = new float[listPage.childCount];

		foreach (Transform page in listPage)
		{
			pages[i] = page;
			i++;
		}
		distanceBetweenPage = Mathf.Abs(pages[0].position.x - pages[1].position.x);
		rangeOffMove = -distanceBetweenPage * 2;
	}

	private void Update ()
	{
		for (int i =0; i < pages.Length; i++)
		{
			distancePageToCenter[i] = pages[i].position.x - center.position.x;
			if (distancePageToCenter[i] < rangeOffMove)
			{
				// With 4 pages 10 apart, a page at -21 jumps 40 to the right, to 19.
				pages[i].position = new Vector3(pages[i].position.x + distanceBetweenPage * pages.Length,
				pages[i].position.y ,pages[i].position.z);
			}
		}
	}

	public void OnClickNextPage()
	{
		Button btn = transform.FindChild("Next").GetComponent<Button>();
		// The button stays disabled until the tween ends, so presses don't stack offsets.
		btn.interactable = false;
		listPage.transform.DOMoveX((listPage.transform.position.x - distanceBetweenPage), 0.2f)
		.OnComplete(() => {btn.interactable = true;});
	}
}
