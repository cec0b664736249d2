using System.IO;
using UnityEngine;

/// <summary>
/// Text map format: line 1 holds four type digits, line 2 holds four level digits, then 26 rows of
/// 26 single-digit tile ids.
/// </summary>
public class ReadWriteFileTxt
{
    /// <summary>
    /// Save file txt
    /// </summary>
    /// <param name="fileName">Name of file. Ex:___.txt</param>
    /// <param name="intSquare">Truyền vào mảng 2 chiều cần ghi</param>
    /// <param name="type">tối đa 3 cột 5 hàng</param>
    /// <param name="level">tối đa 3 cột 5 hàng</param>
    public static void WriteFileDown(string fileName, int[,] intSquare, string type = "5555", string level = "5555")
    {
        // The name is appended with no separator, so the caller's name forms the end of the path
        // directly.
        string path = Application.persistentDataPath + fileName;
        //Write the map to the file
        StreamWriter writer = File.CreateText(path);
        //Type
        writer.WriteLine(type);
        //Level
        writer.WriteLine(level);
        //Data
        for (int x = 0; x < 26; x++)
        {
            for (int y = 0; y < 26; y++)
            {
                writer.Write(intSquare[x, y]);
            }
            // There is no newline after the last row.
            if (x < 25)
            {
                writer.WriteLine();
            }
        }
        writer.Close();
    }
    /// <summary>
    /// read data small tank
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static int[,] ReadFileFromResouces(string fileName)
    {
        TextAsset txtReader = Resources.Load(fileName) as TextAsset;

        StringReader str = new StringReader(txtReader.text);
        return ReadFile(str);
    }
    /// <summary>
    /// read data custom tank
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static int[,] ReadFileFromPath(string fileName)
    {
        StreamReader strm = new StreamReader(Application.persistentDataPath + fileName + ".txt");
        StringReader str = new StringReader(strm.ReadToEnd());
        strm.Close();
        return ReadFile(str);
    }
    /// <summary>
    /// xử lý khi read the file=> ko cần biết file nào, chỉ cần dựa vào "" thì read đc và trả về intread
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    static int[,] ReadFile(StringReader str)
    {
        int[,] dataIntRead = new int[26, 26];

        //read type
        string readTypes = str.ReadLine();
        for (int i = 0; i < 4; i++)
        {
            char[] charType = readTypes.ToCharArray();
            // Only the first four characters are read; a shorter line throws. Reading a map
            // overwrites the global counts in Infor.
            Infor.iCountType[i] = ((int)char.GetNumericValue(charType[i]));
        }
        //read level
        string readLevel = str.ReadLine();
        for (int i = 0; i < 4; i++)
        {
            char[] charLevel = readLevel.ToCharArray();
            Infor.iCountLevelTank[i] = ((int)char.GetNumericValue(charLevel[i]));

        }
        //read data
        char[] charConvert = new char[1];
        for (int x = 0; x < 26; x++)
        {
            for (int y = 0; y < 26; y++)
            {
                // Each tile id is one character; a value above 9 cannot be stored in this format.
                str.Read(charConvert, 0, charConvert.Length);
                dataIntRead[x, y] = ((int)char.GetNumericValue(charConvert[0]));
            }
            // Consumes the rest of the row, including the line break.
            str.ReadLine();
        }
        str.Close();

        return dataIntRead;
    }
}
