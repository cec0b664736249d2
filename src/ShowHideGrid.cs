/*
 * Each click on this object's collider flips a static flag shared by every instance and shows or
 * hides the grid to match.
 */
using UnityEngine;

public class ShowHideGrid : MonoBehaviour
{
    public GameObject grid;

    static bool isShow = false;
    void Start()
    {
    }

    void OnMouseDown()
    {
        isShow = !isShow;
        grid.SetActive(isShow);
    }
    public void DrawGrid()
    {
    }
}
