/*
 * Drives the custom-map confirmation popup for Save, New and PlayTest. ChoiseCase records the
 * case, checks whether the current KeyMap is already saved, shows the matching title and text, and
 * disables the page buttons' colliders. OnClickOK then acts on the recorded case, and OnClickExit
 * hides the popup and restores the buttons. The PlayTest case arrives through the static
 * StateClickPlayTest.callPopup event, which Start subscribes to and OnDestroy unsubscribes from.
 */
using DG.Tweening;
using UnityEngine;

public class PopUpCustomMap : MonoBehaviour
{
    [SerializeField]
    private GameObject BG;
    [SerializeField]
    private GameObject TittleSave;
    [SerializeField]
    private GameObject TittleNew;
    [SerializeField]
    private GameObject Content;
    [SerializeField]
    private GameObject TittleSavePlay;
    [SerializeField]
    private StateClickSave stateSave;
    [SerializeField]
    private StateClickClear stateClear;
    [SerializeField]
    private Transform[] Btn;
    private string content = string.Empty;
    private string state = string.Empty;
    /// <summary>
    /// Position of KeyMap in the saved list as counted by CheckKeyMapHasAlready; together with
    /// hasKey it tells SaveMap which entry to overwrite.
    /// </summary>
    private int index = 0;
    private bool hasKey = false;
    void Start()
    {
        StateClickPlayTest.callPopup += ChoiseCase;
        TittleSavePlay.SetActive(false);//set không hiện tittle của PlayTest
    }
    public void ChoiseCase(string caseClick)
    {
        state = caseClick;
        // Checked for every case so that SaveMap later knows whether to append a new entry or
        // overwrite an existing one.
        hasKey = CheckKeyMapHasAlready(ListCusomMap.KeyMap);
        switch (caseClick)
        {
            case "Save":
                if (hasKey)
                {
                    content = "YOU WANT TO UPGRATE MAP?";
                }
                else
                {
                    // With three maps saved this reads "YOU WANT TO SAVE MAP4?".
                    content = "YOU WANT TO SAVE MAP" + (ListCusomMap.GetCount + 1) + "?";
                }
                ShowPopup(content, TittleNew, TittleSavePlay, TittleSave);
                break;
            case "New":
                content = "YOU WANT TO CREATE NEW MAP?";
                ShowPopup(content, TittleSave, TittleSavePlay, TittleNew);
                break;
            case "PlayTest":
                content = "SAVE MAP AND PLAY.\nARE YOU SURE THAT?";
                ShowPopup(content, TittleSave, TittleNew, TittleSavePlay);
                break;
            default:
                break;
        }
        // Disabling the button colliders blocks clicks behind the popup until OnClickExit turns
        // them back on.
        for (int i = 0; i < Btn.Length; i++)
        {
            Btn[i].GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// Check key only
    /// </summary>
    /// <param name="keymap">key</param>
    /// <returns></returns>
    bool CheckKeyMapHasAlready(string keymap)
    {
        bool rs = false;
        foreach (string item in ListCusomMap.ListCustomMap)
        {
            if (item == keymap)
            {
                rs = true;
                break;
            }
            // Counts the entries before the match and is not reset here: starting from 0, a match
            // at the third entry leaves index 2, and no match leaves it at the list count.
            index++;
        }
        return rs;
    }

    void ShowPopup(string content, GameObject objOff1 = null, GameObject objOff2 = null, GameObject objOn = null)
    {
        BG.SetActive(true);
        if (objOff1 != null)
        {
            objOff1.SetActive(false);
        }
        if (objOff2 != null)
        {
            objOff2.SetActive(false);
        }
        if (objOn != null)
        {
            objOn.SetActive(true);
        }
        Content.GetComponent<tk2dTextMesh>().text = content;
    }

    /// <summary>
    /// On Click exit
    /// </summary>
    public void OnClickExit()
    {
        BG.SetActive(false);
        for (int i = 0; i < Btn.Length; i++)
        {
            Btn[i].GetComponent<BoxCollider>().enabled = true;
        }
        //Reset value create custom map
        index = 0;
        hasKey = false;
    }
    /// <summary>
    /// onclick ok
    /// </summary>
    public void OnClickOK()
    {
        switch (state)
        {
            //save the custom map
            case "Save":
                SaveMap();//lưu map
                OnClickExit();
                break;
            case "New":
                stateClear.ClickClear();
                // Moves on to the next map name, so the cleared board is saved as a new entry; for
                // example NumberKey 2 becomes 3 and KeyMap becomes "Map4".
                ListCusomMap.NumberKey++;
                ListCusomMap.KeyMap = "Map" + (ListCusomMap.NumberKey + 1);
                OnClickExit();
                break;
            case "PlayTest":
                Infor.currentScene = CurrentScene.Level;
                SaveMap();//lưu map
                Infor.isOpenLoadingPopup = true;
                // Unlike the other cases, the popup is not closed here; the single-player and
                // start-game events are passed as the callback to LoadingScene.ClosePopUp.
                LoadingScene.instance.ClosePopUp(() =>
                {
                    EventHandler.Instance.StartSinglePlayerMode.Send();
                    EventHandler.Instance.StartGame.Send();
                });
                break;
            default:
                break;
        }
    }
    void SaveMap()
    {
        // true makes InsertListCustomMap replace the entry at index, while false appends KeyMap to
        // the end of the list.
        if (hasKey)
        {
            stateSave.ClickSaveMap(true, index);
        }
        else
        {
            stateSave.ClickSaveMap(false, index);
        }
    }

    private void OnDestroy()
    {
        StateClickPlayTest.callPopup -= ChoiseCase;
    }
}
