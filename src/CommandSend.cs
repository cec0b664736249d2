/*
 * Relays event messages to the server. After registering with a scene NetworkEventHandler, the
 * OnMessage_ methods issue [Command] calls, which UNET runs on the server copy of this object.
 * Those calls invoke virtual hooks that derived tanks override, and the hooks here are empty. UNET
 * sends Commands only from the client's own player object.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CommandSend : GARLAVIOTankBase {

    private NetworkEventHandler eventHandler;

    private void OnEnable()
    {
        // Registers each time this is enabled, if a NetworkEventHandler is in the scene then; if
        // none is found, no messages arrive.
        eventHandler = (NetworkEventHandler) FindObjectOfType(typeof(NetworkEventHandler));
        if(eventHandler != null)
        {
            eventHandler.Register(this);
        }
    }

    /// <summary>
    /// Unregisters from the handler found at enable time, because this method does not search for
    /// it again.
    /// </summary>
    private void OnDisable()
    {
        if (eventHandler != null)
        {
            eventHandler.Unregister(this);
        }
    }

    [Command]
    private void CmdBomb()
    {
        Bomb();
    }

    protected virtual void Bomb()
    {

    }

    [Command]
    private void CmdStun()
    {
        Stun();
    }

    protected virtual void Stun()
    {

    }

    [Command]
    private void CmdStrong()
    {
        Strong();
    }

    protected virtual void Strong()
    {

    }

    [Command]
    private void CmdAmmor()
    {
        Ammor();
    }

    protected virtual void Ammor()
    {

    }

    [Command]
    private void CmdPlayerHealth(int value)
    {
        // Logs the server's GameData.Instate.Life first, then the value sent by the client.
        Debug.Log(GameData.Instate.Life);
        PlayerHealth(value);
    }

    private void PlayerHealth(int value)
    {
        Debug.Log(value);
    }

    #region Event

    private void OnMessage_Bomb()
    {
        CmdBomb();
    }

    private void OnMessage_PlayerHealth(int value)
    {
        CmdPlayerHealth(value);
    }

    #endregion
}
