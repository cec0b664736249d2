/*
 * Adds count and cost labels to an InformationItem shop entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowItem : InformationItem
{
    public Text number;
    public Text cost;
}
