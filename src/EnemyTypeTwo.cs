/*
 * Enemy variant whose Dead adds one to the killing player's numbersEnemyType_2 before the base
 * destroys it; serialization defers to Enemy.
 */
using UnityEngine.Networking;

public class EnemyTypeTwo : Enemy
{
	protected override void Dead(PlayerController _player)
	{
		_player.EnemyKills.numbersEnemyType_2++;
		base.Dead(_player);
	}
	private void UNetVersion()
	{
	}
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		return base.OnSerialize(writer, forceAll);
	}
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
