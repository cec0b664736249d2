/*
 * Player projectile that plays a shot sound on start. Hitting another player stuns that player
 * instead of dealing damage. Touching its own shooter does nothing, and any other collider goes
 * through Bullet's handling.
 */
using UnityEngine;
using UnityEngine.Networking;
using DarkTonic.MasterAudio;

public class BulletPlayer : Bullet
{
    protected override void Start()
    {
        base.Start();
        MasterAudio.PlaySound("shoot", 1);
    }
    protected override void OnTriggerEnter2D(Collider2D col)
    {
        PlayerController _player = col.GetComponent<PlayerController>();
        if (_player != null)
        {
            if (_player != (PlayerController)parent)
            {
                Instantiate(effect, transform.position + transform.up * 0.05f, Quaternion.identity);
                _player.StunByEnemy();
                Destroy(gameObject);
            }
        }
        else
            base.OnTriggerEnter2D(col);
    }
}
