using UnityEngine;

/// <summary>
/// Base of the lobby's canvas: listens to EventHandler while enabled and turns its buttons into the
/// EventHandler messages of the same names. The OnMessage_ hooks are for the canvas to answer.
/// </summary>
public class MultiplayerUI : MonoBehaviour
{
    private void OnEnable()
    {
        if (EventHandler.Instance != null)
        {
            EventHandler.Instance.Register(this);
        }
    }

    private void OnDisable()
    {
        if (EventHandler.Instance != null)
        {
            EventHandler.Instance.Unregister(this);
        }
    }

    protected virtual void OnMessage_ClientConnectedServer(string value)
    {
    }

    protected virtual void OnMessage_StartHost()
    {
    }

    protected virtual void OnMessage_ConnectedToHost(string value)
    {
    }

    protected virtual void BackToMenu()
    {
        EventHandler.Instance.BackToMenu.Send();
    }

    protected virtual void StartSinglePlayerMode()
    {
        EventHandler.Instance.StartSinglePlayerMode.Send();
    }

    protected virtual void StartMultiPlayerMode()
    {
        EventHandler.Instance.StartMultiPlayerMode.Send();
    }

    protected virtual void StartGame()
    {
        EventHandler.Instance.StartGame.Send();
    }
}
