/*
 * On the server only, builds a networked wall from brick prefabs placed as children at the paired
 * positions in pos. It rebuilds the wall on one event and clears it on another. OnDestroy removes
 * both handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class BrickParent : NetworkBehaviour
{
    [SerializeField]
    private List<GameObject> brick;
    /// <summary>
    /// The local position for the brick at the same index. It needs at least as many entries as
    /// brick, or SpawnWall's pos[i] indexes past the end.
    /// </summary>
    [SerializeField]
    private List<Vector2> pos;
    void Start()
    {
        if (!isServer)
        {
            return;
        }
        // The shovel: a player's restores the base wall, an enemy's takes it away.
        ItemSingleton.Instance.useItemStrong += SpawnWall;
        GameData.Instate.StrongBaseByEnemyNotification += RemoveWall;
        SpawnWall();
    }

    void OnDestroy()
    {
        ItemSingleton.Instance.useItemStrong -= SpawnWall;
        GameData.Instate.StrongBaseByEnemyNotification -= RemoveWall;
    }

    void RemoveWall()
    {
        foreach (Transform old in transform)
        {
            NetworkServer.Destroy(old.gameObject);
        }
    }

    void SpawnWall()
    {
        // Clears the current children first so that repeated calls don't stack a second wall.
        RemoveWall();
        for (int i = 0; i < brick.Count; i++)
        {
            var obj = Instantiate(brick[i], Vector3.zero, Quaternion.identity) as GameObject;
            // Parenting before Spawn lets RemoveWall find the brick by walking this transform's
            // children.
            obj.transform.parent = transform;
            obj.transform.localPosition = pos[i];
            NetworkServer.Spawn(obj);
        }
    }
}
