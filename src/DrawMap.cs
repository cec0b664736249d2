using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map editor's board: data holds the 26x26 tile ids and ObjectNone the tile objects, object i
/// standing for data[i / 26, i % 26]. A touched tile takes the palette's Infor.typeSquare while
/// Infor.isDraw is on.
/// </summary>
public class DrawMap : MonoBehaviour
{
    public int[,] data = new int[26, 26];
    public List<GameObject> ObjectNone = new List<GameObject>();
    /// <summary>
    /// The tile sprite of each TypeSquare; 12 is the empty tile.
    /// </summary>
    [SerializeField]
    private int[] spriteOfType;

    /// <summary>
    /// A tile's touch.
    /// </summary>
    public void OnClickSquare(GameObject square)
    {
        if (!Infor.isDraw)
        {
            return;
        }
        int i = ObjectNone.IndexOf(square);
        data[i / 26, i % 26] = (int)Infor.typeSquare;
        square.GetComponent<tk2dSprite>().spriteId = spriteOfType[(int)Infor.typeSquare];
    }

    /// <summary>
    /// Loads the listed map at NameTitleCustomMap.index onto the board, to edit it.
    /// </summary>
    public void CreateBoardToEdit()
    {
        data = ReadWriteFileTxt.ReadFileFromPath(ListCusomMap.GetItems(NameTitleCustomMap.index));
        for (int i = 0; i < ObjectNone.Count; i++)
        {
            ObjectNone[i].GetComponent<tk2dSprite>().spriteId = spriteOfType[data[i / 26, i % 26]];
        }
    }
}
