/*
 * Rate prompt buttons. Both pass this object's Animator to MenuManagerFooter. Rate also saves
 * "IsRated" as 1 and opens the store through the first RateButton found.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateStar : MonoBehaviour
{
	[SerializeField]
	private MenuManagerFooter manageAnim;
	private static bool firstRunGame = true;
	private int countTimesRunGame = 1;

	// Use this for initialization
	void Start ()
	{
	}

	public void OnClickLater()
	{
		manageAnim.OnClickButton(transform.GetComponent<Animator>());
	}

	public void OnClickRate()
	{
		PlayerPrefs.SetInt("IsRated", 1);
		GameObject.FindObjectOfType<RateButton>().OnClicked();
		manageAnim.OnClickButton(transform.GetComponent<Animator>());
	}
}
