/*
 * A lazily created, shared hub that relays item-use requests: callers invoke one of four methods,
 * and each raises its matching event to whatever handlers have subscribed. Nothing is stored
 * beyond the subscriber lists.
 */
using UnityEngine;
using DG.Tweening;

public class ItemSingleton {
    private static ItemSingleton instance;
    public delegate void DelegateItem();
    public event DelegateItem useItemBomb;
    public event DelegateItem useItemStun;
    public event DelegateItem useItemStrong;
    public event DelegateItem useItemAmmor;

    private ItemSingleton() {
    }

    public static ItemSingleton Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new ItemSingleton();
            }

            return instance;
        }
    }

    public void ItemBomb()
    {
        // The null check skips raising when no handler has subscribed, since invoking an event
        // with no subscribers would throw.
        if(useItemBomb != null)
        {
            useItemBomb();
        }
    }

    public void ItemStun()
    {
        if (useItemStun != null)
        {
            useItemStun();
        }
    }

    public void ItemStrong()
    {
        if (useItemStrong != null)
        {
            useItemStrong();
        }
    }

    public void ItemAmmor()
    {
        if (useItemAmmor != null)
        {
            useItemAmmor();
        }
    }
}
