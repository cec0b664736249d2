/*
 * Builds the 26 by 26 board on the server. Start trims the position list, then CreatNewBoard loads
 * a grid of tile ids from one of three sources chosen by Infor.stateCreateBoard. The built-in
 * level resource, the "PlayTest" PlayerPrefs entry and a saved custom map file all yield the same
 * int grid. One instantiated prefab is then placed per cell under the "Chunk 0 0" object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class NewBoard : GARLAVIOTankBase
{
    [SerializeField]
    private NetworkIdentity prefabStone;
    [SerializeField]
    private NetworkIdentity prefabBrick;
    [SerializeField]
    private NetworkIdentity prefabWater;
    [SerializeField]
    private NetworkIdentity prefabTree;
    [SerializeField]
    private NetworkIdentity prefabNone;
    /// <summary>
    /// Kiểm tra xem có đang ở home screen or build level or play custom map
    /// </summary>
    [HideInInspector]
    public CreateBoardStates stateCreate = CreateBoardStates.HomeScreenPlay;
    /// <summary>
    /// Local cell positions, read row by row; after its first entry is removed the list needs at
    /// least 676 entries.
    /// </summary>
    [SerializeField]

    private List<Vector3> positionCreate = new List<Vector3>();
    private Vector3 pos;
    private int[,] dataId;

    void Start()
    {
        // Only the server builds the board; on clients dataId stays unset and nothing is created.
        if (!isServer) return;
        positionCreate.RemoveAt(0);//Xoá bỏ biến này vì Unet xử lý 16x16 Map đang duy chuyển 2 phần tử đầu
        dataId = new int[26, 26];
        CreatNewBoard();
    }
    /// <summary>
    /// Create the New Map
    /// </summary>
    public void CreatNewBoard()
    {
        // Reads the static Infor.stateCreateBoard, not the stateCreate field; for example
        // HomeScreenPlay with nameLevel 0 loads the resource "level1".
        switch (Infor.stateCreateBoard)
        {
            case CreateBoardStates.HomeScreenPlay:
                dataId =
                ReadWriteFileTxt.ReadFileFromResouces("level" + (LoadScene.nameLevel + 1));
                break;
            case CreateBoardStates.CustomMapPlay:
                dataId = SaveLoadFile.Load("PlayTest");
                break;
            case CreateBoardStates.MapPlayer:
                dataId = ReadWriteFileTxt.ReadFileFromPath(ListCusomMap.GetItems(NameTitleCustomMap.index));
                break;
        }

        Transform objLevel = GameObject.Find("Chunk 0 0").transform;

        for (int x = 0; x < 26; x++)
        {
            for (int y = 0; y < 26; y++)
            {
                // Row-major lookup: cell x=1, y=2 takes position 1*26+2 = 28.
                pos = positionCreate[x * 26 + y];
                GameObject objSquare = CreatNewSquare(dataId[x, y]);

                objSquare.transform.parent = objLevel.transform;
                objSquare.transform.localPosition = pos;
            }
        }
    }
    GameObject CreatNewSquare(int dataId)
    {
        GameObject squareCreated = null;

        // Ids follow the TypeSquare order (0 none, 1 stone, 2 tree, 3 water, 4 brick); any other
        // id returns null.
        switch (dataId)
        {
            case 0:
                squareCreated = Instantiate(prefabNone).gameObject;
                break;
            case 1:
                squareCreated = Instantiate(prefabStone).gameObject;
                break;
            case 2:
                squareCreated = Instantiate(prefabTree).gameObject;
                break;
            case 3:
                squareCreated = Instantiate(prefabWater).gameObject;
                break;
            case 4:
                squareCreated = Instantiate(prefabBrick).gameObject;
                break;
            default:
                break;
        }
        return squareCreated;
    }
}
