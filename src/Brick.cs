/*
 * Does nothing unless the server is active; otherwise any damage destroys the brick, and a Bullet
 * source also spawns an explosion.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Brick : ItemGroundCanDestroy, IApplyDamage
{
    [ServerCallback]
    public void ApplyDamage(object _obj = null, int _damage = 0)
    {
        if (!NetworkServer.active) return;

        Destroy(gameObject);
        if (!(_obj as Bullet)) return;

        // Unity defers Destroy to the end of the frame, so the explosion can still be spawned
        // after it.
        SpawnExplosion(_obj as Bullet, _damage);
    }

    protected override void SpawnExplosion(Bullet _bullet, int _damage)
    {
        base.SpawnExplosion(_bullet, _damage);
    }
}
