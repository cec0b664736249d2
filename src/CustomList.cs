/*
 * List that raises OnAdd before each Add made through this type, passing the new item's index as
 * sender.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CustomList<T> : List<T>
{
    public event System.EventHandler OnAdd;

    public new void Add(T item)
    {
        if (OnAdd != null)
            OnAdd(this.Count, null);
        base.Add(item);
    }
}
