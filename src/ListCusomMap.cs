using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Keeps the saved map names in memory and mirrors them to PlayerPrefs key "ListMap" as one
/// space-separated string, so a name must never contain a space.
/// </summary>
public static class ListCusomMap
{
    private static string keymap = string.Empty;
    public static string KeyMap
    {
        get
        {
            // An empty key falls back to "Map1", so assigning string.Empty cannot leave the key
            // blank.
            if (keymap == string.Empty)
            {
                keymap = "Map1";
            }
            return keymap;
        }
        set { keymap = value; }
    }

    /// <summary>
    /// Negative values are clamped to 0 on both read and write, so NumberKey is never below zero.
    /// </summary>
    private static int numberKey = -1;
    public static int NumberKey
    {
        get
        {
            if (numberKey < 0)
            {
                numberKey = 0;
            }
            return numberKey;
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            numberKey = value;
        }
    }

    private static List<string> listCustomMap = new List<string>();
    public static List<string> ListCustomMap
    {
        get { return listCustomMap; }
        set { listCustomMap = value; }
    }

    public static int GetCount
    {
        get { return listCustomMap.Count; }
    }
    public static string GetItems(int index)
    {
        return listCustomMap[index];
    }
    /// <summary>
    /// Xoá phần tử ở vị trí index
    /// </summary>
    /// <param name="index"> vị trị của item muốn xoá</param>
    public static void RemoveItemsList(int index)
    {
        listCustomMap.RemoveAt(index);
        ListToString();
    }
    /// <summary>
    /// thêm một phần tử vào đuôi của list
    /// </summary>
    /// <param name="nameList">Giá trị key</param>
    public static void AddListCustomMap(string nameList)
    {
        listCustomMap.Add(nameList);
        ListToString();
    }
    /// <summary>
    /// chèn một phần tử vào vị trí index
    /// </summary>
    /// <param name="nameList">Giá trị cần chèn</param>
    /// <param name="index">vị trị can chèn</param>
    public static void InsertListCustomMap(int index, string nameList)
    {
        // Replaces the entry in place: after inserting at index, the old item has shifted to index
        // + 1 and is removed. Index must be within 0..Count-1.
        listCustomMap.Insert(index, nameList);
        listCustomMap.RemoveAt(index + 1);
        ListToString();
    }
    /// <summary>
    /// Xoá toàn bộ phần tử của list
    /// </summary>
    public static void ClearListCustomMap()
    {
        // Does not write to PlayerPrefs; the stored list changes only on the next ListToString.
        listCustomMap.Clear();
    }
    /// <summary>
    /// convert từ list sang string và lưu vào playerPref 
    /// </summary>
    public static void ListToString()
    {
        string result = string.Empty;
        foreach (string item in listCustomMap)
        {
            // Each name is followed by one space, e.g. ["Map1","Map2"] becomes "Map1 Map2 ".
            result += item;
            result += " ";
        }
        UnityEngine.PlayerPrefs.SetString("ListMap", result);
    }
    /// <summary>
    /// convert từ string sang list
    /// </summary>
    /// <param name="value"></param>
    public static void StringToList(string value)
    {
        ClearListCustomMap();
        // Empty pieces are dropped, so the trailing space and doubled spaces produce no blank
        // entries.
        List<string> listToString = value.Split(' ').ToList().Where(a => a != string.Empty).ToList();
        listToString.ForEach(l =>
        {
            listCustomMap.Add(l);
        });
    }
}
