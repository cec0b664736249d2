/*
 * Exercises the custom map editor and its files. The editor is reached from the home screen, and
 * squares are painted through DrawMap's row-major grid of cell objects, 26 to a row. Saves write a
 * text board and a PNG into the persistent data path, and after each save, new map, delete and
 * reload the tests check the keys kept in the ListMap pref. The last test calls the file and list
 * helpers directly to pin their formats.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomMapTests
{
    /// <summary>
    /// File names are appended with no separator, which is where the asserts expect the game's
    /// saves.
    /// </summary>
    static string Data => Application.persistentDataPath;

    /// <summary>From the home screen into the editor; returns its buttons' manager.</summary>
    static ManageBtnCustomMap Editor()
    {
        Game.Home();
        Scenes.Find<LoadSceneCustomMap>().OnClickLoadCustomMap();
        Scenes.Until(() => SceneManager.GetActiveScene().name == "CustomMap");
        Scenes.Frames(2);
        return Scenes.Find<ManageBtnCustomMap>();
    }

    /// <summary>
    /// This picks the brush whose object is named after the TypeSquare value, then clicks the cell;
    /// with 26 cells a row, row 1, column 2 is index 28.
    /// </summary>
    static void Paint(TypeSquare type, int row, int col)
    {
        DrawMap draw = Scenes.Find<DrawMap>();
        Scenes.Find<ItemPaint>(type.ToString()).OnClickMap();
        draw.OnClickSquare(draw.ObjectNone[row * 26 + col]);
    }

    /// <summary>
    /// The tk2dSprite id shown at a cell is how these tests see what the editor drew.
    /// </summary>
    static int Sprite(int row, int col)
    {
        return Scenes.Find<DrawMap>().ObjectNone[row * 26 + col].GetComponent<tk2dSprite>().spriteId;
    }

    /// <summary>
    /// Two frames pass so the list rows exist before their title components are read, in list
    /// order.
    /// </summary>
    static NameTitleCustomMap[] OpenList(ManageBtnCustomMap manage)
    {
        manage.OnClickOpenList();
        Scenes.Frames(2);
        return Scenes.Find<InstantiateListCustomMap>().listMap.Select(m => m.GetComponent<NameTitleCustomMap>()).ToArray();
    }

    [Fact]
    public void MapEditorPaintsSavesUpdatesMakesNewOpensDeletesTogglesTheGridAndGoesHome()
    {
        ManageBtnCustomMap manage = Editor();
        PopUpCustomMap popup = Scenes.Find<PopUpCustomMap>();
        DrawMap draw = Scenes.Find<DrawMap>();
        Assert.Equal("Map1", ListCusomMap.KeyMap);
        // Clicking a cell before any brush is chosen leaves it showing sprite 12, the id that
        // empty and cleared cells show later.
        draw.OnClickSquare(draw.ObjectNone[0]);
        Assert.Equal(12, Sprite(0, 0));
        // A brick is stored as 4, the digit the campaign boards count as bricks, and is drawn as
        // sprite 9.
        Paint(TypeSquare.brick, 1, 1);
        Assert.Equal(4, draw.data[1, 1]);
        Assert.Equal(9, Sprite(1, 1));

        manage.OnClickSave();
        popup.OnClickOK();
        // Each key is followed by one space, and saving Map1 a second time keeps a single entry.
        Assert.Equal("Map1 ", PlayerPrefs.GetString("ListMap"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Data + "Map1.png").Take(4));
        Paint(TypeSquare.stone, 1, 2);
        manage.OnClickSave();
        popup.OnClickOK();
        Assert.Equal("Map1 ", PlayerPrefs.GetString("ListMap"));
        // Index 3 is board row 1, after the two header lines and row 0: the brick's 4 in column 1,
        // the stone's 1 in column 2, then 23 zeros.
        Assert.Equal("041" + new string('0', 23), File.ReadAllLines(Data + "Map1.txt")[3]);

        manage.OnClickNewMap();
        popup.OnClickOK();
        Assert.Equal("Map2", ListCusomMap.KeyMap);
        Assert.Equal(0, draw.data[1, 1]);
        Assert.Equal(12, Sprite(1, 1));
        Paint(TypeSquare.water, 5, 5);
        manage.OnClickSave();
        popup.OnClickOK();
        Assert.Equal("Map1 Map2 ", PlayerPrefs.GetString("ListMap"));
        // Clear wipes the drawing but not the saved Map2 file, which is later opened with water
        // stored as 3 at 5,5.
        manage.OnclickClear();
        Assert.Equal(12, Sprite(5, 5));
        Assert.Equal(0, draw.data[5, 5]);

        NameTitleCustomMap[] items = OpenList(manage);
        Assert.True(GameObject.Find("Canvas").activeSelf);
        Assert.Equal(2, items.Length);
        items[0].OnClickPlayCustomMap();
        Assert.Equal("Map1", ListCusomMap.KeyMap);
        // Opening Map1 redraws it from its file: brick 9, stone 3, and the cell Map2 had painted
        // is back to the empty 12.
        Assert.Equal(new[] { 9, 3, 12 }, new[] { Sprite(1, 1), Sprite(1, 2), Sprite(5, 5) });
        Assert.Equal(1, draw.data[1, 2]);
        items = OpenList(manage);
        items[1].OnClickPlayCustomMap();
        Assert.Equal("Map2", ListCusomMap.KeyMap);
        Assert.Equal(new[] { 0, 0, 3 }, new[] { draw.data[1, 1], draw.data[1, 2], draw.data[5, 5] });

        AskToDelMapCustom ask = Scenes.Find<AskToDelMapCustom>();
        items = OpenList(manage);
        // Cancel keeps the file and the entry, and only OK removes the text file, the picture and
        // the key.
        items[1].OnClickDelete();
        ask.OnClickCancel();
        Assert.True(File.Exists(Data + "Map2.txt"));
        items[1].OnClickDelete();
        ask.OnClickOkDel();
        Assert.False(File.Exists(Data + "Map2.txt") || File.Exists(Data + "Map2.png"));
        Assert.Equal("Map1 ", PlayerPrefs.GetString("ListMap"));
        Assert.Single(Scenes.Find<InstantiateListCustomMap>().listMap);
        // items still holds the rows from before the delete, so index 0 is still Map1's row.
        items[0].OnClickPlayCustomMap();
        Assert.Equal("Map1", ListCusomMap.KeyMap);
        Assert.Equal(new[] { 9, 3, 12 }, new[] { Sprite(1, 1), Sprite(1, 2), Sprite(5, 5) });

        GameObject grid = Scenes.Find<ShowHideGrid>().grid;
        Scenes.Find<ShowHideGrid>().gameObject.SendMessage("OnMouseDown");
        Assert.True(grid.activeSelf);
        Scenes.Find<ShowHideGrid>().gameObject.SendMessage("OnMouseDown");
        Assert.False(grid.activeSelf);

        manage.OnClickBack();
        Assert.True(Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen"));
        Scenes.Frames(2);
        GameObject listed = Scenes.Find<InstantiateListCustomMap>("ListMap").listMap.Single();
        Assert.Equal("Map 1", listed.name);
        Texture2D thumbnail = listed.transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite.texture;
        // The thumbnail is as wide as Infor.texture and as tall as the screen.
        Assert.Equal(new[] { Infor.texture.width, Screen.height }, new[] { thumbnail.width, thumbnail.height });
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PlayTestSavesTheEditedMapAndPlaysItsBoard()
    {
        ManageBtnCustomMap manage = Editor();
        Paint(TypeSquare.stone, 3, 5);
        // Play saves the map after OK and starts a level built from it, so its one stone must
        // stand at the cell for row 3, column 5.
        manage.OnClickPlay();
        Scenes.Find<PopUpCustomMap>().OnClickOK();
        Assert.True(Scenes.Until(() => Scenes.Find<PlayerController>() != null));
        Scenes.Frames(2);

        Assert.Equal("Map1 ", PlayerPrefs.GetString("ListMap"));
        Assert.Equal(Scenes.Cell(3, 5), EngineHost.FindAll<Rock>().Single().transform.position);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SavedMapPlaysFromTheHomeScreenList()
    {
        ManageBtnCustomMap manage = Editor();
        Paint(TypeSquare.stone, 7, 9);
        manage.OnClickSave();
        Scenes.Find<PopUpCustomMap>().OnClickOK();
        manage.OnClickBack();
        Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen");
        Scenes.Frames(2);

        Scenes.Find<InstantiateListCustomMap>("ListMap").listMap.Single().GetComponent<NameTitleCustomMap>().OnClickPlayCustomMap();
        Assert.True(Scenes.Until(() => Scenes.Find<PlayerController>() != null));
        Scenes.Frames(2);

        Assert.Equal(CreateBoardStates.MapPlayer, Infor.stateCreateBoard);
        Assert.Equal(Scenes.Cell(7, 9), EngineHost.FindAll<Rock>().Single().transform.position);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MapTextFormatsListStringNextKeyAndUpdateInPlace()
    {
        Game.Fresh();
        int[,] map = new int[26, 26];
        map[0, 0] = 1;
        map[1, 1] = 4;
        map[25, 25] = 3;
        // The two strings become the first two lines, followed by 26 board rows; reading back
        // returns the board and splits the header strings digit by digit into iCountType and
        // iCountLevelTank.
        ReadWriteFileTxt.WriteFileDown("M.txt", map, "1234", "2345");
        string[] lines = File.ReadAllLines(Data + "M.txt");
        Assert.Equal(28, lines.Length);
        Assert.Equal(new[] { "1234", "2345" }, lines.Take(2));
        Assert.Equal(map, ReadWriteFileTxt.ReadFileFromPath("M"));
        Assert.Equal(new[] { 1, 2, 3, 4 }, Infor.iCountType);
        Assert.Equal(new[] { 2, 3, 4, 5 }, Infor.iCountLevelTank);

        string text = map.ArrayToString();
        Assert.Equal(676, text.Length);
        // ArrayToString writes one character a cell, row by row, so map[1,1] lands at 1 × 26 + 1 =
        // 27.
        Assert.Equal('4', text[27]);
        Assert.Equal(map, SaveLoadFile.StringToArray(text));

        // A run of spaces yields no empty key, and InsertListCustomMap replaces the entry at index
        // 1 (Map3) and saves the list.
        ListCusomMap.StringToList("Map1  Map3 Map10 ");
        Assert.Equal(new[] { "Map1", "Map3", "Map10" }, ListCusomMap.ListCustomMap);
        ListCusomMap.InsertListCustomMap(1, "Map7");
        Assert.Equal("Map1 Map7 Map10 ", PlayerPrefs.GetString("ListMap"));

        ManageBtnCustomMap manage = new GameObject("Manager").AddComponent<ManageBtnCustomMap>();
        // From the keys Map1, Map7 and Map10 this sets NumberKey to 10 and offers Map11; with no
        // keys and a negative NumberKey it still offers Map1.
        manage.KeyMapConstructor();
        Assert.Equal(10, ListCusomMap.NumberKey);
        Assert.Equal("Map11", ListCusomMap.KeyMap);
        ListCusomMap.StringToList("");
        ListCusomMap.NumberKey = -3;
        manage.KeyMapConstructor();
        Assert.Equal("Map1", ListCusomMap.KeyMap);
    }
}
