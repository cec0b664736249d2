using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(StateClickSave))]
[RequireComponent(typeof(StateClickClear))]
[RequireComponent(typeof(StateClickOpenList))]
[RequireComponent(typeof(StateClickPlayTest))]
[RequireComponent(typeof(DrawMap))]
[RequireComponent(typeof(PopUpCustomMap))]

public class ManageBtnCustomMap : MonoBehaviour
{
    [SerializeField]
    private PopUpCustomMap popup;

    [SerializeField]
    private DrawMap drawMap;

    [SerializeField]
    private StateClickPlayTest clickPlay;

    [SerializeField]
    private StateClickClear clickClear;

    [SerializeField]
    private StateClickOpenList clickOpenList;

    [SerializeField]
    private StateClickSave clickSave;

    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject tk2dCam;

    [SerializeField]
    private InstantiateListCustomMap instantiateListCustom;

    [SerializeField]
    private Transform eventSystem;
    [SerializeField]
    private GameObject borderOfItemPaint;
    private tk2dUIManager tkManager;

    void Start()
    {
        Infor.isPlayedSingle = true;
        tkManager = gameObject.GetComponent<tk2dUIManager>();
        KeyMapConstructor();
        SetActiveCanvas(true);
    }
    /// <summary>
    /// Derives the next key from the last saved name by dropping its first three characters, e.g.
    /// last "Map7" gives NumberKey 7 and KeyMap "Map8". int.Parse throws if the rest is not a
    /// number.
    /// </summary>
    public void KeyMapConstructor()
    {
        if (ListCusomMap.GetCount > 0)
        {
            string lastKey = ListCusomMap.ListCustomMap[ListCusomMap.GetCount - 1];
            char[] chars = lastKey.ToCharArray();
            string numberText = string.Empty;
            for (int i = 0; i < chars.Length; i++)
            {
                if (i >= 3)
                {
                    numberText += chars[i];
                }
            }
            ListCusomMap.NumberKey = int.Parse(numberText);
        }
        ListCusomMap.KeyMap = "Map" + (ListCusomMap.NumberKey + 1);
    }
    /// <summary>
    /// set active canvas
    /// </summary>
    /// <param name="active"></param>
    void SetActiveCanvas(bool active)
    {
        eventSystem.gameObject.SetActive(active);
    }
    /// <summary>
    /// Khi click save
    /// </summary>
    public void OnClickSave()
    {
        // The screenshot is captured before the popup is shown, so the preview does not include
        // the popup.
        Infor.texture = clickSave.SetTexture2D();//set ảnh background để lưu hình
        popup.ChoiseCase("Save");
    }
    /// <summary>
    /// Gọi state clear
    /// </summary>
    public void OnclickClear()
    {
        clickClear.ClickClear();
    }
    /// <summary>
    /// Gọi state play
    /// </summary>
    public void OnClickPlay()
    {
        // The play-test board is written to PlayerPrefs "PlayTest", which NewBoard reads when the
        // state is CustomMapPlay.
        Infor.texture = clickSave.SetTexture2D();//set ảnh background
        clickPlay.OnClickPlayTest();//gọi popup
        Infor.stateCreateBoard = CreateBoardStates.CustomMapPlay;//chi ra map được tạo là map cá nhận khi play
        SaveLoadFile.Save("PlayTest", SaveLoadFile.ArrayToString(drawMap.data));//lưu vào PlayerPrefs
    }

    public void DestroyManager()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// khi click Back
    /// </summary>
    public void OnClickBack()
    {
        Infor.currentScene = CurrentScene.HomeScreen;
        //Write playerpref is list map
        ListCusomMap.ListToString();

        SetActiveCanvas(false);
        Infor.isOpenLoadingPopup = false;
        Infor.isOpenLoadingDefaul = true;
        SceneManager.LoadScene("HomeScreen");
    }
    /// <summary>
    /// Khi click Open List
    /// </summary>
    public void OnClickOpenList()
    {
        borderOfItemPaint.SetActive(false);
        Infor.stateCreateBoard = CreateBoardStates.CustomMapPlay;
        clickOpenList.ClickOpenList();
        instantiateListCustom.UpdateListCustomMap();
    }
    /// <summary>
    /// Khi click New
    /// </summary>
    public void OnClickNewMap()
    {
        popup.ChoiseCase("New");
    }
}
