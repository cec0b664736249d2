using System.IO;
using UnityEngine;

public static class SaveReadPicture
{
    /// <summary>
    /// Lưu hình
    /// </summary>
    /// <param name="screenShot"> texture muốn lưu</param>
    /// <param name="path"> đường dẫn</param>
    public static void SavePicture(Texture2D screenShot, string path)
    {
        byte[] bytes = screenShot.EncodeToPNG();
        File.WriteAllBytes(path, bytes);
    }
    /// <summary>
    /// Đọc hình
    /// </summary>
    /// <param name="path">đường dẫn</param>
    /// <returns></returns>
    public static Sprite ReadPicture(string path)
    {
        Texture2D texture = null;

        byte[] bytesRead = File.ReadAllBytes(path);

        // The size is a placeholder; LoadImage resizes the texture to the decoded image.
        texture = new Texture2D(4, 4);

        texture.LoadImage(bytesRead);

        Rect rect = new Rect(0, 0, texture.width, texture.height);

        // Pivot at the bottom-left, at 100 pixels per unit.
        return Sprite.Create(texture, rect, new Vector2(0f, 0f), 100f);
    }
    /// <summary>
    /// xoá file
    /// </summary>
    /// <param name="path">đường dẫn to file</param>
    public static void DeleteFile(string path)
    {
        File.Delete(path);
    }
}
