/*
 * Shows a confirmation popup with given text and keeps one callback until OK runs it or Cancel
 * drops it; also opens a map board for editing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskToDelMapCustom : MonoBehaviour {

	[SerializeField]
	private GameObject popup;
	[SerializeField]
	private DrawMap drawMap;

	private OnClickDeleteMap CallBack;

	public void CallPopup(OnClickDeleteMap myCallback, string content)
	{
		popup.SetActive(true);
		popup.transform.FindChild("Popup").FindChild("Content").GetComponent<Text>().text = content;
		CallBack += myCallback;
	}

	public void OnClickOkDel()
	{
		CallBack();
		OnClickCancel();
	}


	public void OnClickCancel()
	{
		// Clearing here means OK and Cancel both leave no callback behind for the next popup.
		popup.SetActive(false);
		CallBack = null;
	}

	public void DrawMaptoEdit()
	{
		drawMap.CreateBoardToEdit();
		drawMap.transform.GetComponent<StateClickOpenList>().ClickBack();
	
	}
}
