/*
 * A short-lived blast that passes its damage to destroyable ground items it touches, then removes
 * itself after 1.5 seconds.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class Explosion : MonoBehaviour
{
	private int damage;

	public int Damage
	{
		set
		{
			damage = value;
		}
	}

	private void Start()
	{
		Object.Destroy(base.gameObject, 1.5f);
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		// Only a collider with an ItemGroundCanDestroy component that implements IApplyDamage
		// takes damage.
		IApplyDamage applyDamage = col.GetComponent(typeof(ItemGroundCanDestroy)) as IApplyDamage;
		if (applyDamage != null)
		{
			applyDamage.ApplyDamage(this, damage);
		}
	}
}
