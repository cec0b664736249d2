using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level button. LevelOfButton counts from 1; the button stays locked while its level is past
/// the highest one unlocked in the current category ("LevelMaxUnlockCategory" + Id).
/// </summary>
public class ButtonsLevelManager : MonoBehaviour
{
    public int LevelOfButton;

    private void Start()
    {
        int unlocked = PlayerPrefs.GetInt("LevelMaxUnlockCategory" + CategoryMangerment.CurrentCategory.Id, CategoryMangerment.CurrentCategory.Id);
        GetComponent<Button>().interactable = LevelOfButton - 1 <= unlocked;
    }
}
