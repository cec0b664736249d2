/*
 * Switches between the map editor and the custom-map list. ClickOpenList turns drawing off, shows
 * the canvas, hides the tk2d camera and triggers the title and footer animators through
 * MenuManagerFooter. ClickBack triggers the animators again and swaps the views back, but leaves
 * Infor.isDraw false. Both need Start to have run first, because that is where manageAnim is set.
 */
using UnityEngine;

public class StateClickOpenList : MonoBehaviour
{
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject tk2dCam;
    [SerializeField]
    private Transform tittle;
    [SerializeField]
    private Transform footer;
    [SerializeField]
    private InstantiateListCustomMap instantiateListCustom;
    MenuManagerFooter manageAnim;
    void Start()
    {
        manageAnim = canvas.GetComponent<MenuManagerFooter>();
    }
    public void ClickOpenList()
    {
        Infor.isDraw = false;
        canvas.SetActive(true);
        tk2dCam.SetActive(false);
        manageAnim.OnClickButton(tittle.GetComponent<Animator>());
        manageAnim.OnClickButton(footer.GetComponent<Animator>());
    }
    public void ClickBack()
    {
        manageAnim.OnClickButton(tittle.GetComponent<Animator>());
        manageAnim.OnClickButton(footer.GetComponent<Animator>());
        canvas.SetActive(false);
        tk2dCam.SetActive(true);
    }
}
