/*
 * Stores an entry's string id, set from the saved custom map list.
 */
using UnityEngine;

public class IdSelectMap : MonoBehaviour 
{
	[SerializeField]
	private string idPopup = string.Empty;

	public string IdPopup
	{
		
		get{
			{
				return idPopup;
			}
		}

		set
		{
			idPopup = value;
		}
	}
}
