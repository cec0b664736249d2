/*
 * Enemy projectile; its trigger override only forwards to Bullet's.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BulletEnemy : Bullet
{

    protected override void OnTriggerEnter2D(Collider2D col)
    {
        base.OnTriggerEnter2D(col);
    }
}
