/*
 * Destroyed only by damage of 2 or more, spawning an explosion when a Bullet caused it; there is
 * no server check here.
 */
using UnityEngine;

public class Rock : ItemGroundCanDestroy, IApplyDamage
{

    public void ApplyDamage(object _obj = null, int _damage = 0)
    {
        if (_damage < 2) return;

        Destroy(gameObject);
        if (!(_obj as Bullet)) return;

        SpawnExplosion(_obj as Bullet, _damage);
    }

    protected override void SpawnExplosion(Bullet _bullet, int _damage)
    {
        base.SpawnExplosion(_bullet, _damage);
    }
}
