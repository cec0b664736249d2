/*
 * Handles one entry of the custom map list. Delete asks for confirmation before removing the
 * entry's list record, its files and its object. Play either starts that map from the home screen
 * or opens it for editing in the CustomMap scene. Entries are found by their Map n names in
 * InstantiateListCustomMap.listMap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NameTitleCustomMap : MonoBehaviour {

	/// <summary>
	/// Shared by every entry; it holds the position last found by KeyMap, which the delete callback
	/// passes to RemoveItemsList.
	/// </summary>
	public static int index;
	
	private static int numberMapDelete = 1;

	void Start()
	{
		transform.FindChild("Title").GetComponent<Text>().text = transform.name;
	}

	public void OnClickDelete()
	{
		string content = "DO YOU WANT TO DELETE THIS MAP?";
		AskToDelMapCustom popup =  GameObject.Find("CustomSelect").GetComponent<AskToDelMapCustom>();
		popup.CallPopup(() => 
        	{
				string picturePath= string.Empty;
				string mapPath= string.Empty;
				InstantiateListCustomMap listCustom = transform.parent.GetComponent<InstantiateListCustomMap>();
				// Positions are looked up before listMap.Remove and UpdateName renumber the
				// remaining entries. For example, deleting Map 2 of 3 uses index 1, and the old
				// Map 3 becomes Map 2.
				picturePath = Application.persistentDataPath + ListCusomMap.GetItems(KeyMap(listCustom)) + ".png";
				mapPath = Application.persistentDataPath + ListCusomMap.GetItems(KeyMap(listCustom)) + ".txt";
				ListCusomMap.RemoveItemsList(index);
				listCustom.listMap.Remove(gameObject);
				listCustom.UpdateName();
				SaveReadPicture.DeleteFile(picturePath);
				SaveReadPicture.DeleteFile(mapPath);
				Destroy(gameObject);
				if (ListCusomMap.GetCount== 0)
				{
					ListCusomMap.NumberKey = 0;
				}
			}
		, content);
		
			
	}
	
	public void OnClickPlayCustomMap()
	{
		MultiplayerCanvasUI multi = FindObjectOfType(typeof(MultiplayerCanvasUI)) as MultiplayerCanvasUI;
		InstantiateListCustomMap listCustom = transform.parent.GetComponent<InstantiateListCustomMap>();
		index = KeyMap(listCustom);
		Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
		if (scene.name == "HomeScreen")
		{
			Infor.currentScene = CurrentScene.Level;
			Infor.isOpenLoadingPopup = true;
			LoadingScene.instance.ClosePopUp(()=>{
				if (Infor.stateCreateBoard == CreateBoardStates.MapPlayer)
				{
					multi.OnClickStart();
				}
				else
				{
					Infor.stateCreateBoard = CreateBoardStates.MapPlayer;
					EventHandler.Instance.StartSinglePlayerMode.Send();
					EventHandler.Instance.StartGame.Send();
				}
			});
			
		}
		
		else if (scene.name == "CustomMap")
		{
			Animator footerCustomMap = GameObject.Find("FooterCustomSelect").GetComponent<Animator>();
			GameObject.Find("Canvas").GetComponent<MenuManagerFooter>().OnClickButton(footerCustomMap);
			GameObject.Find("CustomSelect").GetComponent<AskToDelMapCustom>().DrawMaptoEdit();
			ListCusomMap.KeyMap = transform.GetComponent<IdSelectMap>().IdPopup;
		}
	}

	/// <summary>
	/// Returns the position of the listMap entry whose name matches this object's; if nothing
	/// matches, the static index keeps its previous value.
	/// </summary>
	int KeyMap(InstantiateListCustomMap listcustom)
	{
		for (int i = 0; i < listcustom.listMap.Count; i ++)
		{
			if(listcustom.listMap[i].transform.name == transform.name)
			{
				index = i;
			}
		}
		return index;
	}

	bool RemoveLastItemOfListCustommap()
	{
		if(index == ListCusomMap.GetCount)
		{
			return true;
		}
		return false;
	}

}
