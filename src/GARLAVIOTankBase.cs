/*
 * Clones the prefab behind a NetworkIdentity and spawns it with NetworkServer.Spawn so clients
 * also get it; these helpers must run on the server.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GARLAVIOTankBase : NetworkBehaviour
{
    protected GameObject Instantiate(NetworkIdentity identity, Vector3 position, Quaternion quaternion)
    {
        GameObject gameobject = Instantiate(identity.gameObject, position, quaternion) as GameObject;
        NetworkServer.Spawn(gameobject);
        return gameobject;
    }

    protected GameObject Instantiate(NetworkIdentity identity)
    {
        // This overload keeps the prefab's own position and rotation.
        GameObject gameobject = Instantiate(identity.gameObject);
        NetworkServer.Spawn(gameobject);
        return gameobject;
    }
}
