/*
 * Slide state: each Update recomputes the item distances, wraps far items, then records the item
 * closest to Center.
 */
using UnityEngine;

public class SlidedState : IStateShop
{
    ManagerMoveShop moveShop;

    public SlidedState(ManagerMoveShop moveShop)
    {
        this.moveShop = moveShop;
    }

    public void Update()
    {
        Debug.Log("SLidedState");
        moveShop.CalculatorItemToCenter();
        moveShop.ItemNearCenter();
    }
}
