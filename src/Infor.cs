using UnityEngine;
/// <summary>
/// The numeric order of these members matches the tile ids 0 to 4 that NewBoard.CreatNewSquare maps
/// to prefabs, so reordering changes what saved maps load as.
/// </summary>
public enum TypeSquare
{
    none,
    stone,
    tree,
    water,
    brick,
}
public enum CreateBoardStates
{
    HomeScreenPlay,
    CustomMapPlay,
    MapPlayer,
}
/// <summary>
/// Static state shared across scenes; it survives scene loads, so every flag here must be reset
/// explicitly by whoever changes it.
/// </summary>
public class Infor
{
    /// <summary>
    /// nếu isDraw=true thì cho phép vẽ,
    /// nếu false thì ko cho vẽ
    /// </summary>
    public static bool isDraw = false;
    /// <summary>
    /// Id của tank từ 0->4.
    /// 0:Panther
    /// 1:Tiger
    /// 2:T2
    /// 3:T34
    /// </summary>
    public static int SpriteID = 0;

    /// <summary>
    /// Id của object none
    /// </summary>
    public static int DataId = 0;

    /// <summary>
    /// được chọn khi click item đã được tạo ở bottom Selection
    /// </summary>
    public static TypeSquare typeSquare;
    /// <summary>
    /// Khai báo một mảng để biết được số lượng mỗi tank của từng loại được giới hạn kích thước
    /// </summary>
    public static int[] iCountType = { 5, 5, 5, 5 };
    /// <summary>
    /// Khai báo map sẽ đc tạo lv 1, lv2,...
    /// </summary>
    public static CreateBoardStates stateCreateBoard;
    /// <summary>
    /// Khai báo một mảng để biết được mỗi level của mỗi loại tank
    /// </summary>
    public static int[] iCountLevelTank = { 5, 5, 5, 5 };
    /// <summary>
    /// Kiểm tra xem có bật popup hay ko để mở background khi bật popup và ngược lại.
    /// Ko tắt bởi vì tốn tài nguyên, ko lên tắt
    /// </summary>
    public static bool isOpenLoadingPopup = false;
    /// <summary>
    ///  nếu isOpenLoadingDefaul true thì OpenLoadingData sẽ chuyển qua MissionScene để chơi 
    /// ngược lại sẽ chơi single
    /// </summary>
    public static bool isOpenLoadingDefaul = true;
    /// <summary>
    /// nếu isMission true thì sẽ chơi chế độ mission 
    /// ngược lại là chơi single
    /// </summary>
    public static bool isMission = false;
    /// <summary>
    /// Set to true when the custom-map editor starts.
    /// </summary>
    public static bool isPlayedSingle = false;
    /// <summary>
    /// kiểm tra xem có đang ở level ko? =true or HomeScreen ko? =false
    /// </summary>
    public static CurrentScene currentScene = CurrentScene.HomeScreen;
    /// <summary>
    /// Read elsewhere; nothing in the editor sets it.
    /// </summary>
    public static bool isRunUpdateInDotween = true;
    /// <summary>
    /// Texture custommap for save screenshot
    /// </summary>
    public static Texture2D texture;
}
