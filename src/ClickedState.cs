/*
 * Shop click state: its Update only logs, and it keeps the manager it was given.
 */
using UnityEngine;

public class ClickedState : IStateShop
{

    ManagerMoveShop moveShop;

    public ClickedState(ManagerMoveShop moveShop)
    {
        this.moveShop = moveShop;
    }

    public void Update()
    {
        Debug.Log("ClickState");
    }
}
