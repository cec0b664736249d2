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
		// Shows the stored name and follows its changes; the name popup shows only while "IsFirst" is not set.
		GameData.Instate.NameChangedEvent += GetName;
		GetName(GameData.Instate.NamePlayer);
		if (!PlayerPrefs.HasKey("IsFirst"))
		{
			popupSetName.SetActive(true);
		}
		else
		{
			popupSetName.SetActive(false);
		}
	}

	public void SetName()
	{
		GameData.Instate.NamePlayer = name.text;
	}
	public void SetNameFirst()
	{
		GameData.Instate.NamePlayer = fisrtName.text;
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
