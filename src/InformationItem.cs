/*
 * Unity component exposing a name, two integers and a UI Image as public, Inspector-serialized
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationItem : MonoBehaviour
{

    public string nameItem;
    public int costItem;
    public int numberItem;
    public Image iconItem;

}
