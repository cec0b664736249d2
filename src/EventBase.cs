/*
 * Network behaviour that registers with the EventHandler singleton while enabled and unregisters
 * when disabled, skipping both steps if no handler exists.
 */
using UnityEngine;
using UnityEngine.Networking;

public class EventBase : NetworkBehaviour {

    private void OnEnable()
    {
        if(EventHandler.Instance != null)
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
}
