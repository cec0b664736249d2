/*
 * Scales two images through three sizes and sets their transparency from a slider, also storing
 * the slider value in GameData. ClickBack steps an index that wraps within 1 to 3 and shows only
 * the size marker for that step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiseSize : MonoBehaviour {

	public GameObject Small;
	public GameObject Large;
	public GameObject Medium;
	// dG láº§n lÆ°á»£c 1,2,3
	private int index;
	// hÃ¬nh Ä‘Æ°á»£c chÃ¬nh size
	public GameObject Image1;
	public GameObject Image2;

	//thanh trÆ°á»£t
	public Slider slider;

	private Color color;
	void Start () {
		index = 1;
		// The struct starts zeroed, so RGB is set to white here and alpha stays 0 until Transence
		// runs.
		color.r = 1f;
		color.g = 1f;
		color.b = 1f;
		Small.SetActive (true);
	}
	public void SliderTransence(){
		Transence ();
		GameData.Instate.Translucent = slider.value;
	}
	public void ClickBack(int i)
	{
		// Only an exact 4 or 0 wraps, so only steps of +1 or -1 keep the index within 1 to 3. For
		// example, 3+1 gives 4, which becomes 1, and 1-1 gives 0, which becomes 3.
		index += i;
		if (index == 4)
			index = 1;
		else if (index == 0)
			index = 3;
		if (index == 1) {
			ScaleImage (1f);
			StateOfBttn (true, false, false);
		} else if (index == 2) {
			ScaleImage (1.1f);
			// Medium is the third argument of StateOfBttn, so size 1.1 shows Medium.
			StateOfBttn (false, false, true);
		} else if (index == 3) {
			ScaleImage (1.3f);
			StateOfBttn (false, true, false);
		}
	}

	void StateOfBttn(bool small, bool large, bool medium)
	{
		Small.SetActive (small);
		Large.SetActive (large);
		Medium.SetActive (medium);
	}
	void ScaleImage(float scale)
	{
		Image1.transform.localScale = new Vector3 (scale, scale, 1f);
		Image2.transform.localScale = new Vector3 (scale, scale, 1f);
	}
	void Transence()
	{
		// Only alpha follows the slider, and the RGB stays white from Start.
		color.a = slider.value;
		Image1.transform.GetComponent<Image> ().color = color;
		Image2.transform.GetComponent<Image> ().color = color;
	}
}
