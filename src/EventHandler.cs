/*
 * Scene singleton holding the game's message fields, with Register and Unregister inherited from
 * the base class. Instance finds an EventHandler in the scene, caches it, and logs an error when
 * none exists.
 */
using UnityEngine;

public class EventHandler : garlavio_EventHandler {

    private static EventHandler eventHandler;

    public static EventHandler Instance
    {
        get
        {
            // A destroyed cached handler compares as false in Unity, so the scene lookup runs
            // again after it is gone.
            if (!eventHandler)
            {
                eventHandler = FindObjectOfType(typeof(EventHandler)) as EventHandler;

                if (!eventHandler)
                {
                    Debug.LogError("Bận cần thêm script này vào một gameobject");
                }
            }

            // This can be null, so callers must check it, as EventBase does.
            return eventHandler;
        }
    }

    public garlavio_Message<string> IpAddressHost;
    public garlavio_Message StartHost;
    public garlavio_Message<string> ConnectedToHost;
    public garlavio_Message StartMultiPlayerMode;
    public garlavio_Message StartSinglePlayerMode;

    public garlavio_Message StartGame;
    public garlavio_Message BackToMenu;
    public garlavio_Message BackToMenuButton;
    public garlavio_Message<string> NamePlayer;

    public garlavio_Message ReplayGame;
    public garlavio_Message<PlayerController> requestLife;
    public garlavio_Message<string> ClientConnectedServer;

    public garlavio_Message NextLevel;
}
