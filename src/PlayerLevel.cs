/*
 * Read-only bundle of per-level player stats. The constructor sets every field and the properties
 * only read them, so a level's values cannot change after creation.
 */
using UnityEngine;

public class PlayerLevel
{
    /// <summary>
    /// These initial values are always overwritten by the only constructor.
    /// </summary>
    private int numbersBulletMax = 1;
    private int damage;
    private float speed;
    private float speedBullet;
    private string sprite = string.Empty;
    private string animation = string.Empty;

    public PlayerLevel(int _numbersBulletMax, int _damage, float _speed, float _speedBullet, string _sprite, string _animation)
    {
        // Arguments are stored unchecked, so zero or negative values are kept as given.
        numbersBulletMax = _numbersBulletMax;
        damage = _damage;
        speed = _speed;
        speedBullet = _speedBullet;
        sprite = _sprite;
        animation = _animation;
    }

    public int NumbersBulletMax
    {
        get { return numbersBulletMax; }
    }

    public int Damage
    {
        get { return damage; }
    }

    public float Speed
    {
        get { return speed; }
    }

    public float SpeedBullet
    {
        get { return speedBullet; }
    }

    public string Sprite
    {
        get { return sprite; }
    }

    public string Animation
    {
        get { return animation; }
    }
}
