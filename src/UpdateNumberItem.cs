/*
 * Keeps the shop's coin and item-count labels in step with GameData. While the component is
 * enabled, it listens to the five change events and fills every label at once. Each handler
 * ignores its argument and rereads the value from GameData, so a label shows the stored value
 * rather than the event's number. OnDisable removes the same handlers, so labels are not written
 * while the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateNumberItem : MonoBehaviour
{
    [SerializeField]
    Text coin;
    [SerializeField]
    Text strong;
    [SerializeField]
    Text stun;
    [SerializeField]
    Text armor;
    [SerializeField]
    Text bomb;
	void OnEnable () 
    {
        // Subscribes and fills the labels each time the shop is enabled, so every later change reaches them.
        GameData.Instate.OnCoinChangedEvent += CoinUpdate;
        GameData.Instate.OnStrongChangedEvent += StrongUpdate;
        GameData.Instate.OnBombChangedEvent += BombUpdate;
        GameData.Instate.OnArmorChangedEvent += ArmorUpdate;
        GameData.Instate.OnStunChangedEvent += StunUpdate;

        coin.text = GameData.Instate.Coin.ToString();
        // Item counts are shown as "x " plus the number, so 3 bombs read "x 3", while coins show
        // only the number.
        strong.text = "x " + GameData.Instate.Strong.ToString();
        stun.text = "x " + GameData.Instate.Stun.ToString();
        armor.text = "x " + GameData.Instate.Armor.ToString();
        bomb.text = "x " + GameData.Instate.Bomb.ToString();
	}

    void CoinUpdate(int value)
    {
        coin.text = GameData.Instate.Coin.ToString();
    }
    void ArmorUpdate(int value)
    {
        armor.text = "x " + GameData.Instate.Armor.ToString();
    }
    void StunUpdate(int value)
    {
        stun.text = "x " + GameData.Instate.Stun.ToString();
    }
    void BombUpdate(int value)
    {
        bomb.text = "x " + GameData.Instate.Bomb.ToString();
    }
    void StrongUpdate(int value)
    {
        strong.text = "x " + GameData.Instate.Strong.ToString();
    }

    void OnDisable()
    {
        // This removes the five handlers added in OnEnable. Without it, each re-enable would add
        // another copy of each handler to its event.
        GameData.Instate.OnCoinChangedEvent -= CoinUpdate;
        GameData.Instate.OnStrongChangedEvent -= StrongUpdate;
        GameData.Instate.OnBombChangedEvent -= BombUpdate;
        GameData.Instate.OnArmorChangedEvent -= ArmorUpdate;
        GameData.Instate.OnStunChangedEvent -= StunUpdate;
    }
}
