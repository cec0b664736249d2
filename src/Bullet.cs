/*
 * Base projectile. Setting Speed aims a Rigidbody2D velocity along the object's rotation. Any
 * trigger contact spawns a hit effect, passes the stored damage to the hit collider's IApplyDamage
 * component if it has one, and destroys the bullet. Parent records the shooter for subclasses.
 */
using UnityEngine;

public class Bullet : MonoBehaviour, IApplyDamage
{
    [SerializeField]
    protected GameObject effect = null;
    [SerializeField]
    protected GameObject explosion = null;
    protected float speed;
    internal IApplyDamage parent;

    private int damage;
    public int Damage
    {
        set
        {
            damage = value;
        }
    }
    internal IApplyDamage Parent
    {
        get
        {
            return parent;
        }

        set
        {
            parent = value;
        }
    }
    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
            // For a pure z rotation, negating x of the world up taken into local space gives
            // transform.up, so the bullet moves along its facing. Set Speed after the rotation.
            Vector3 localVelocity = transform.InverseTransformDirection(Vector2.up);
            GetComponent<Rigidbody2D>().velocity = new Vector2(-localVelocity.x, localVelocity.y) * speed;
        }
    }
    protected virtual  void Start()
    {

    }
    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        // The effect appears 0.05 units ahead along the bullet's facing.
        Instantiate(effect, transform.position + transform.up * 0.05f, Quaternion.identity);

        var applyDamage = col.GetComponent(typeof(IApplyDamage)) as IApplyDamage;
        if (applyDamage != null)
        {
            applyDamage.ApplyDamage(this, damage);
        }
        // The bullet is destroyed on every trigger contact, whether or not the collider took
        // damage.
        Destroy(gameObject);
    }

    public void ApplyDamage(object _obj = null, int _damage = 0)
    {

    }
}
