/*
 * Network behaviour base whose OnDestroy is empty, so subclasses can override it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ComponentNetwork : NetworkBehaviour {

    protected virtual void OnDestroy()
    {

    }
}
