using UnityEngine;

/// <summary>
/// An item of the editor's palette: picking it chooses the tile type to paint and turns drawing on.
/// </summary>
public class ItemPaint : MonoBehaviour, IMapCustom
{
    public TypeSquare typeSquare;

    public void OnClickMap()
    {
        Infor.typeSquare = typeSquare;
        Infor.isDraw = true;
    }
}
