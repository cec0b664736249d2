using UnityEngine;
using UnityEngine.UI;

public class SaveNamePlayer : MonoBehaviour 
{
	[SerializeField]
	private Text name;
	[SerializeField]
	private Text fisrtName;
	[SerializeField]
	private Text getName;
	[SerializeField]
	private GameObject popupSetName;
	[SerializeField]
	private Text namePlayer1;

	// Use this for initialization
	void Start()
	{
		// Both branches hide the name popup, so it starts hidden whether or not "IsFirst" is set.
		if (!PlayerPrefs.HasKey("IsFirst"))
		{
			popupSetName.SetActive(false);
		}
		else
		{
			popupSetName.SetActive(false);
		}
	}

	public void SetName()
	{
	}
	public void SetNameFirst()
	{
	}
	
	public void GetName(string name)
	{
		getName.text = name;
		namePlayer1.text = name;
		
	}
	
	public void ClickOk()
	{
		// The first-launch flag is stored only when the name field is not empty.
		if (fisrtName.text != string.Empty)
		{
			PlayerPrefs.SetInt("IsFirst", 1);
			popupSetName.SetActive(false);
		}
		
	}
	
	void OnDestroy()
	{
		// Unsubscribes GetName from the name event so the destroyed object is no longer called.
		GameData.Instate.NameChangedEvent -= GetName;
	}
}
