using UnityEngine;

public class StateClickSave : MonoBehaviour
{
    public Camera mainCam;
    public DrawMap drawMap;
    /// <summary>
    /// The PNG is saved after the text file, using the texture captured beforehand into
    /// Infor.texture.
    /// </summary>
    public void ClickSaveMap(bool edit = false, int index = 0)
    {
        //Kiểm tra có đang edit ko 
        if (!edit)
        {
            ListCusomMap.AddListCustomMap(ListCusomMap.KeyMap); 
        }
        else if (edit)
        {
            ListCusomMap.InsertListCustomMap(index, ListCusomMap.KeyMap);
        }
        //lưu file txt
        ReadWriteFileTxt.WriteFileDown(ListCusomMap.KeyMap + ".txt", drawMap.data);
        //path lưu ảnh custommap là<User>\AppData\LocalLow\<company name>\<product name>
        string pngPath = Application.persistentDataPath + ListCusomMap.KeyMap + ".png";
        //save picture
        SaveReadPicture.SavePicture(Infor.texture, pngPath);
    }

    /// <summary>
    /// set Texture2D để save the preview picture
    /// </summary>
    public Texture2D SetTexture2D()
    {
        //we should run code in LateUpdate in this method //xu li doan nay phai dat o LateUpdate (Dang o state, chuyen sang callback ben ManangerBtnCustomMap -> run OK!)
        float x, y;
        float height = 0, widthRender = 0;
        // Get the width of the display screen and multiply by 271/1280 (271 is suitable with screen tank and 1280 is width of resolution)
        float rightWidth = Screen.width * 271 / 1280;
        //Multiply by 291/1280 (291 is suitable with screen grid square and 1280 is width of resolution)
        float leftWidth = Screen.width * 291 / 1280;



        widthRender = Screen.width - rightWidth - leftWidth;//trừ 2 vùng bên trái vgà bên phải ở 2 lopse
        height = Screen.height;
        x = leftWidth;
        y = 0;

        //tạo một texture mới có kích thước bằng chiều rộng và cao của màn hình
        RenderTexture mTexture = new RenderTexture(Screen.width, Screen.height, 24);
        //Lấy hình ảnh được render trên maincameram
        mainCam.targetTexture = mTexture;
        //Tạo một mới một Texture2D mới
        Texture2D screenshot = new Texture2D((int)widthRender, Screen.height, TextureFormat.RGB24, false);

        // Renders into the RenderTexture explicitly so ReadPixels reads this frame's image instead
        // of the screen.
        mainCam.Render();
        //Đọc pixel từ màn hình và ghi vào texture(buffer)
        RenderTexture.active = mTexture;
        screenshot.ReadPixels(new Rect(x, y, widthRender, height), 0, 0);

        // Both targets are reset before Destroy so the camera does not keep rendering into a freed
        // texture.
        mainCam.targetTexture = null;
        RenderTexture.active = null;

        Destroy(mTexture);

        return screenshot;
    }
}
