/*
 * Plain holder pairing an enemy's health with an animation name, both set by the constructor.
 */
using UnityEngine;

public class EnemyLevel 
{
	public int healthEnemy;
	public string animation = string.Empty;
	public EnemyLevel(int _health,string _animation)
	{
		healthEnemy = _health;
		animation = _animation;
	}
}
