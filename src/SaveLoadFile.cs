/*
 * Stores a 26 by 26 tile grid in PlayerPrefs as one string, row by row, and rebuilds the grid from
 * that string.
 */
using UnityEngine;

public static class SaveLoadFile
{
    public static void Save(string key, string data)
    {
        PlayerPrefs.SetString(key, data);
    }
    public static int[,] Load(string key)
    {
        return StringToArray(PlayerPrefs.GetString(key));
    }
    public static string ArrayToString(this int[,] arr)
    {
        string save = "";
        for (int x = 0; x < 26; x++)
        {
            for (int y = 0; y < 26; y++)
            {
                save += arr[x, y];
            }
        }
        return save;
    }

    public static int[,] StringToArray(string value)
    {
        int[,] result = new int[26, 26];
        char[] strToChar = value.ToCharArray(0, result.Length);
        for (int i = 0; i < result.Length; i++)
        {
            // Each character i maps back to row i/26 and column i%26, so i=27 gives [1,1]; the
            // stored string must hold at least 676 single-digit characters.
            result[i / 26, i % 26] = (int)char.GetNumericValue(strToChar[i]);
        }
        return result;
    }
}
