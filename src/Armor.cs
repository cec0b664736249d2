/*
 * A pickup that plays the "bonus_taken" sound and destroys itself when touched by something tagged
 * Player, PlayerArmor or Enemy.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class Armor : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "PlayerArmor")
		{
			MasterAudio.PlaySound("bonus_taken");
			Object.Destroy(base.gameObject);
		}
		if (col.gameObject.tag == "Enemy")
		{
			MasterAudio.PlaySound("bonus_taken");
			Object.Destroy(base.gameObject);
		}
	}
}
