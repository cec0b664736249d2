/*
 * Receives a category's name and button sprite through write-only properties, which
 * SelectLevelManager sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelPage : MonoBehaviour
{
    Sprite imageButtons;
    string nameCategory = string.Empty;

    #region SetAndGet
    public string NameCategory
    {
        set { nameCategory = value; }
    }

    public Sprite ImageButtons
    {
        set { imageButtons = value; }
    }
    #endregion
}
