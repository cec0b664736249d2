/*
 * Toggle handler for help sections: on shows the given panel, puts this object's name in the title
 * and enlarges its layout to 245x70; off hides the panel and restores 210x50.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuHelp : MonoBehaviour 
{
	[SerializeField]
	private Text tittle;

	private LayoutElement layoutElement;
	
	private void Start () 
	{
		layoutElement = gameObject.GetComponent<LayoutElement>();
	}

	public void OnClickBtn(Transform trans)
	{
		if (gameObject.GetComponent<Toggle>().isOn)
		{
			tittle.text = transform.name;
			trans.gameObject.SetActive(true);
			layoutElement.minWidth = 245;
			layoutElement.minHeight = 70;
		}
		else
		{
			trans.gameObject.SetActive(false);
			layoutElement.minWidth = 210;
			layoutElement.minHeight = 50;
		}
	}
}
