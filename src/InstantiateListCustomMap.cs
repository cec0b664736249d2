/*
 * Rebuilds the custom map list from the string stored under ListMap. Old entries are destroyed,
 * then one prefab is created per saved map, given its id and a thumbnail read from
 * persistentDataPath. listMap keeps the entries in display order, and the content width grows with
 * their count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InstantiateListCustomMap : MonoBehaviour {

	[SerializeField]
	private GameObject PrefabsCustomMap;
	[SerializeField]
	private GameObject Parent;
	private int numberMap;
	[HideInInspector]
	public List<GameObject> listMap = new List<GameObject>();

	void Start () 
	{
		UpdateListCustomMap();
	}

	public void UpdateListCustomMap()
	{
		// Clearing first keeps repeated calls from leaving duplicate entries.
		DestroyObj.ClearChildren(Parent.transform);
		listMap.Clear();
		string path = string.Empty;
		ListCusomMap.StringToList(PlayerPrefs.GetString("ListMap"));
		numberMap = ListCusomMap.GetCount;
		
		if(ListCusomMap.GetCount == 0)
		{
			// No map left: UpdateName narrows the content to its padding.
			UpdateName();
			return;
		}

		for (int i =0; i < numberMap; i ++)
		{
			GameObject obj = Instantiate(PrefabsCustomMap);
			obj.GetComponent<IdSelectMap>().IdPopup = ListCusomMap.ListCustomMap[i];
			obj.transform.parent = Parent.transform;
			obj.transform.name = "Map " + (i + 1);
			obj.transform.localScale= new Vector3(1,1,1);
			listMap.Add(obj);
			if(ListCusomMap.GetItems(i) != null)
			{
				path = Application.persistentDataPath + ListCusomMap.GetItems(i) + ".png";
				obj.transform.FindChild("Image").GetComponent<Image>().sprite = SaveReadPicture.ReadPicture(path);
			}
		}
		// Each entry takes 386 units plus 120 of padding, so 3 maps give a width of 1278.
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(numberMap * 386 + 120, 
		                                                                 gameObject.GetComponent<RectTransform>().sizeDelta.y);
	}

	/// <summary>
	/// Renumbers the remaining entries as Map 1, Map 2 and so on after a removal, because
	/// NameTitleCustomMap finds maps by these names; it then resizes the width.
	/// </summary>
	public void UpdateName()
	{
		int idx = 0;
		foreach (var item in listMap)
		{
			item.transform.name = "Map " + (idx + 1);
			item.transform.FindChild("Title").GetComponent<Text>().text = item.transform.name;
			idx++;
		}
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(listMap.Count * 386 + 120, 
		                                                                 gameObject.GetComponent<RectTransform>().sizeDelta.y);
	}
}
