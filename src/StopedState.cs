/*
 * Stopped shop state: its Update only logs, and it keeps the manager it was given.
 */
using UnityEngine;

public class StopedState : IStateShop
{
    ManagerMoveShop moveShop;

    public StopedState(ManagerMoveShop moveShop)
    {
        this.moveShop = moveShop;
    }

    public void Update()
    {
        Debug.Log("StopedState");
    }
}
