/*
 * Buys one shop item. The price is parsed from the Text under the "Button"/"Text" children, the
 * coins are deducted if the player has enough, and the GameData counter that matches this object's
 * name goes up by one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyItems : MonoBehaviour
{
    static Dictionary<string,int> ls;
    public void ClickBuyItem()
    {
        // int.Parse throws if the label is not a plain integer, such as "1,000".
        int price = int.Parse(transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text);
        if (GameData.Instate.Coin >= price)
        {
            GameData.Instate.Coin -= price;
            UpdateNumberItem(transform.name);
        }
        else
            Debug.Log("Ko Du Tien");
    }

    void UpdateNumberItem(string nameItem)
    {
        // An object name other than these four cases changes no counter.
        switch(nameItem)
        {
            case "Armor":
                GameData.Instate.Armor ++;
                break;
            case "Bomb":
                GameData.Instate.Bomb++;
                break;
            case "Stun":
                GameData.Instate.Stun++;
                break;
            case "Strong":
                GameData.Instate.Strong++;
                break;
            default:
                break;
        }
    }
}
