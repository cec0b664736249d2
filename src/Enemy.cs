/*
 * Networked enemy tank driven by the server and mirrored on clients. In Start the server sets the
 * first heading, starts a repeating shot timer and a repeating random-turn timer, and broadcasts
 * the level. Each heading change, stun, shot or explosion is applied locally and then sent through
 * a matching CallRpc method. On the receiving side the static Invoke method registered in the
 * static constructor runs the Rpc method. Stun and bomb notifications from GameData are subscribed
 * in Start and removed in OnDestroy. Damage counts down the current level's health and calls the
 * overridable Dead at zero.
 */
using UnityEngine;
using UnityEngine.Networking;
using UniRx;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DG.Tweening;
using System;

public class Enemy : GARLAVIOTankBase, IApplyDamage
{
	/// <summary>
	/// Five level definitions, indexed 0 to 4 by LevelNumber and RpcSetLevel.
	/// </summary>
	private List<EnemyLevel> level;

	/// <summary>
	/// Supplies the animation to play and the healthEnemy that ApplyDamage decrements. It is a
	/// separate instance until LevelNumber or RpcSetLevel replaces it with an element of level.
	/// </summary>
	private EnemyLevel currentLevel;

	private int levelNumber;

	/// <summary>
	/// Speed for every heading set by StartDir and RandomDir.
	/// </summary>
	[SerializeField]
	private float SpeedTankEnemy;

	[SerializeField]
	private float speedBulletEnemy;

	/// <summary>
	/// Seconds between server shots, read once in Start when the interval timer is created.
	/// </summary>
	[SerializeField]
	private float shootingTime;

	[SerializeField]
	private Vector2 pointShoot;

	[SerializeField]
	private GameObject mBullet;

	[SerializeField]
	private GameObject effect;

	private System.Random _rnd;

	[SerializeField]
	private tk2dSpriteAnimator anim;

	[SerializeField]
	private Rigidbody2D mRigidbody;

	/// <summary>
	/// Set by StartStun and cleared ten seconds later. While set it blocks shooting, random turns
	/// and collision-driven turns.
	/// </summary>
	private bool isStun;

	[SyncVar]
	private string animName = string.Empty;

	/// <summary>
	/// Subscription of the timer that ends the current stun, kept so a new stun can cancel it and
	/// restart the ten seconds.
	/// </summary>
	private IDisposable disposableStun;

	/// <summary>
	/// Last chosen rotation in degrees: 0, 180, 90 or -90.
	/// </summary>
	private int rotationDirection;

	/// <summary>
	/// False while a collision-triggered turn is pending. OnCollisionStay2D fires on every physics
	/// step of a contact, so this flag lets it schedule only one RandomDir at a time.
	/// </summary>
	private bool thinkingComplete = true;

	/// <summary>
	/// Message hashes set in the static constructor, each pairing an outgoing message with its
	/// registered Invoke handler.
	/// </summary>
	private static int kCmdCmdGetLevel;

	private static int kRpcRpcSetLevel;

	private static int kRpcRpcStartDir;

	private static int kRpcRpcBomb;

	private static int kRpcRpcStartStun;

	private static int kRpcRpcMove;

	private static int kRpcRpcShoot;

	private static int kRpcRpcStunPlayer;

	private static int kRpcRpcBombPlayer;

	public List<EnemyLevel> Level
	{
		get
		{
			return level;
		}
	}

	public int LevelNumber
	{
		// Any value outside 0 to 4 makes the List indexer throw ArgumentOutOfRangeException.
		set
		{
			levelNumber = value;
			currentLevel = level[levelNumber];
		}
	}

	public Enemy()
    {
		level = new List<EnemyLevel>(){
			new EnemyLevel(1, "Level1"),
			new EnemyLevel(2, "Level2"),
			new EnemyLevel(3, "Level3"),
			new EnemyLevel(4, "Level4"),
			new EnemyLevel(1, "Level4Red")
		};
		currentLevel = new EnemyLevel(1, "Level1");
		_rnd = new System.Random();
	}
	/// <summary>
	/// Runs on every instance. Blocks guarded by isServer run only on the server or host.
	/// </summary>
	private void Start()
	{
		// Every instance subscribes, and OnDestroy removes both handlers again.
		GameData.Instate.StunEnemyNotification += Stun;
		GameData.Instate.BombEnemyChangeNotification += Bomb;
		if (isServer)
		{
			StartDir();
			CallRpcStartDir();
		}
		if (isServer)
		{
			// TakeUntilDestroy ends the interval when this object is destroyed. A tick that comes
			// while stunned is skipped, not delayed.
			Observable.Interval(TimeSpan.FromSeconds(shootingTime))
				.TakeUntilDestroy(this)
				.Subscribe(_ =>
				{
					if (!isStun)
					{
						Shoot();
						// Clients replay the shot through RpcShoot, which the server side skips
						// because it has just fired.
						CallRpcShoot();
					}
				});
		}
		if (isServer)
		{
			// The period is drawn once here, for example 3.7 seconds, and then repeats unchanged
			// for this enemy's lifetime.
			Observable.Interval(TimeSpan.FromSeconds(UnityEngine.Random.Range(3f, 4.5f)))
				.TakeUntilDestroy(this)
				.Subscribe(_ =>
				{
					RandomDir();
				});
		}
		if (isServer)
		{
			anim.Play(currentLevel.animation);
			// Sends the index so clients replace their default currentLevel with the same list
			// entry and play its animation.
			CallRpcSetLevel(levelNumber);
		}
		// Clients play their default level's animation until RpcSetLevel arrives; on the server
		// this repeats the call above.
		anim.Play(currentLevel.animation);
	}

	/// <summary>
	/// Runs on the server when a client asks, and answers all clients with the current index
	/// through RpcSetLevel.
	/// </summary>
	[Command]
	private void CmdGetLevel()
	{
		Debug.Log(levelNumber);
		CallRpcSetLevel(levelNumber);
	}

	[ClientRpc]
	private void RpcSetLevel(int value)
	{
		currentLevel = level[value];
		anim.Play(currentLevel.animation);
	}

	[ClientRpc]
	private void RpcStartDir()
	{
		StartDir();
	}

	/// <summary>
	/// Initial heading: faces down (180 degrees) and moves down at SpeedTankEnemy.
	/// </summary>
	private void StartDir()
	{
		transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		mRigidbody.velocity = Vector2.down * SpeedTankEnemy;
	}

	 /// <summary>
	 /// Handler for GameData's bomb notification. It spawns the explosion locally, has clients
	 /// spawn it through RpcBomb, counts the enemy in NumbersEnemy and destroys it. CallRpcBomb
	 /// comes before Destroy because the message is addressed by this object's netId.
	 /// </summary>
	 private void Bomb()
    {
		Instantiate(effect, transform.position, Quaternion.identity);
		CallRpcBomb();
		GameData.Instate.NumbersEnemy++;
		Destroy(gameObject);
	}

	[ClientRpc]
	private void RpcBomb()
    {
		Instantiate(effect, transform.position, Quaternion.identity);
	}
     /// <summary>
     /// Handler for GameData's stun notification: applies the stun here, then on clients.
     /// </summary>
     private void Stun()
    {
		StartStun();
		CallRpcStartStun();
	}

	[ClientRpc]
	private void RpcStartStun()
    {
		StartStun();
    }

	/// <summary>
	/// Freezes both axes and rotation; after ten seconds only rotation stays frozen. A second stun
	/// within the ten seconds disposes the old timer, so the freeze lasts ten seconds from the
	/// latest stun.
	/// </summary>
	private void StartStun()
    {
		isStun = true;
		mRigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
		if (disposableStun != null)
		{
			disposableStun.Dispose();
		}
		disposableStun = Observable.Timer(TimeSpan.FromSeconds(10.0))
			.TakeUntilDestroy(this)
			.Subscribe(_ =>
			{
				isStun = false;
				mRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
			});
	}

	/// <summary>
	/// Server-only. Picks a new heading, snaps to the half-unit grid, then sends position, rotation
	/// and velocity so clients match exactly.
	/// </summary>
	public void RandomDir()
	{
		if (!isServer) return;
		if (isStun)
		{
			return;
		}
		// Next(1, 100) yields 1 to 99. Each test roll == Clamp(roll, a, b) holds only when roll is
		// in [a, b]. So 1 to 20 gives 0 (up), 21 to 60 gives 180 (down), 61 to 80 gives 90, and 81
		// to 99 falls through to -90. Down is therefore about twice as likely as any other
		// heading.
		int roll = _rnd.Next(1, 100);
		rotationDirection = ((roll == Mathf.Clamp(roll, 1, 20)) ? 0 : ((roll == Mathf.Clamp(roll, 21, 60)) ? 180 : ((roll != Mathf.Clamp(roll, 61, 80)) ? (-90) : 90)));
		transform.position = OffsetPosition();
		transform.localRotation = Quaternion.Euler(0f, 0f, rotationDirection);
		// For these right-angle rotations the result is the facing direction in world space. At 90
		// degrees the inverse transform of world up is (1, 0), and the x flip makes it (-1, 0), so
		// the tank moves left, where its rotated up axis points.
		Vector3 vector = transform.InverseTransformDirection(Vector2.up);
		vector = new Vector2(0f - vector.x, vector.y);
		mRigidbody.velocity = vector * SpeedTankEnemy;
		// Clients apply these exact values in RpcMove instead of recomputing them, so their copies
		// follow the server's random choice.
		CallRpcMove(transform.position.x, transform.position.y, rotationDirection, mRigidbody.velocity.x, mRigidbody.velocity.y);
		// Re-arms OnCollisionStay2D so the next contact can schedule another turn.
		thinkingComplete = true;
	}

	[ClientRpc]
	private void RpcMove(float _x, float _y, int _direction, float _velocityX, float _velocityY)
	{
		transform.position = new Vector2(_x, _y);
		transform.localRotation = Quaternion.Euler(0f, 0f, _direction);
		mRigidbody.velocity = new Vector2(_velocityX, _velocityY);
	}

	[ClientRpc]
	private void RpcShoot()
    {
		// The host has already fired in Start's interval; without this return it would spawn a
		// second bullet.
		if (isServer) return;
		Shoot();
	}

	/// <summary>
	/// Spawns a bullet at the tank's position and rotation, gives it speedBulletEnemy and records
	/// this enemy as its Parent.
	/// </summary>
	public void Shoot()
	{
		GameObject gameObject = Instantiate(mBullet.gameObject, transform.position, transform.rotation) as GameObject;
		Bullet bullet = gameObject.GetComponent(typeof(Bullet)) as Bullet;
		bullet.Speed = speedBulletEnemy;
		bullet.Parent = this;
	}

	/// <summary>
	/// Rounds x and y to the nearest half unit, halves away from zero, and zeroes z. For example, x
	/// = 1.3 doubles to 2.6, rounds to 3 and returns 1.5; x = 1.25 doubles to 2.5, rounds away to 3
	/// and also returns 1.5.
	/// </summary>
	private Vector3 OffsetPosition()
	{
		return new Vector3((float)Math.Round(transform.position.x * 2f, MidpointRounding.AwayFromZero) / 2f, (float)Math.Round(transform.position.y * 2f, MidpointRounding.AwayFromZero) / 2f, 0f);
	}

	[ServerCallback]
	private void OnCollisionStay2D(Collision2D col)
	{
		if (!NetworkServer.active)
			return;

		// Contact with a Base-tagged object neither stops the tank nor triggers a turn.
		if (col.gameObject.tag == "Base") 
			return;

		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Enemy")
		{
			// Another tank in the way stops this one; other contacts keep the velocity and only
			// schedule the turn below.
			mRigidbody.velocity = Vector2.zero;
		}
		if (thinkingComplete && !isStun)
		{
			thinkingComplete = false;
			// Waits 0.3 seconds before turning; thinkingComplete stays false until RandomDir
			// finishes, so a continuous contact does not queue several turns.
			Observable.Timer(TimeSpan.FromSeconds(0.30000001192092896))
				.TakeUntilDestroy(this)
				.Subscribe(_ =>
				{
					RandomDir();
				});
		}
	}

	private void OnDestroy()
	{
		GameData.Instate.StunEnemyNotification -= Stun;
		GameData.Instate.BombEnemyChangeNotification -= Bomb;
	}

	[ClientRpc]
	public void RpcStunPlayer()
	{
		GameData.Instate.StunPlayer();
	}

	[ClientRpc]
	public void RpcBombPlayer()
	{
		GameData.Instate.BombPlayer();
	}

	/// <summary>
	/// Each hit removes one health point whatever _damage says. While health stays above zero, the
	/// animation switches to the one named after the remaining health: for example, 3 drops to 2
	/// and Level2 plays.
	/// </summary>
	public void ApplyDamage(object _obj = null, int _damage = 0)
	{
		MasterAudio.PlaySound("ricochet_armor");
		currentLevel.healthEnemy--;

		if (currentLevel.healthEnemy > 0)
		{
			anim.Play("Level" + currentLevel.healthEnemy.ToString());			
		}
		else
		{
			MasterAudio.PlaySound("enemy_explode");

			// Dead, which destroys the object, runs only when a source object is passed. The
			// source is cast to Bullet, and its Parent to PlayerController for the kill credit.
			if (_obj != null)
			{
				Bullet bullet = _obj as Bullet;
				Dead(bullet.Parent as PlayerController);
			}
			GameData.Instate.NumbersEnemy++;
		}
	}

	/// <summary>
	/// Subclasses override this to credit the killing player before calling the base, which
	/// destroys the enemy.
	/// </summary>
	protected virtual void Dead(PlayerController _player)
	{
		Destroy(gameObject);
	}
	private void UNetVersion()
	{
	}
	/// <summary>
	/// The setter goes through SetSyncVar with dirty bit 1, which OnSerialize checks when deciding
	/// to send animName.
	/// </summary>
	public string NetworkanimName
	{
		get
		{
			return animName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref animName, 1u);
		}
	}

	/// <summary>
	/// Dispatches an incoming CmdGetLevel message to the target Enemy; it logs an error instead
	/// when no server is active.
	/// </summary>
	protected static void InvokeCmdCmdGetLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGetLevel called on client.");
		}
		else
		{
			((Enemy)obj).CmdGetLevel();
		}
	}

	/// <summary>
	/// A host calls CmdGetLevel directly. A remote client writes a header, the command hash and
	/// this object's netId, then sends it to the server.
	/// </summary>
	public void CallCmdGetLevel()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdGetLevel called on server.");
		}
		else if (isServer)
		{
			CmdGetLevel();
		}
		else
		{
			NetworkWriter networkWriter = new NetworkWriter();
			networkWriter.Write((short)0);
			networkWriter.Write((short)5);
			networkWriter.WritePackedUInt32((uint)kCmdCmdGetLevel);
			networkWriter.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(networkWriter, 0, "CmdGetLevel");
		}
	}

	/// <summary>
	/// Each Invoke method unpacks its arguments in the order the matching CallRpc method wrote
	/// them, then calls the Rpc method on the cast Enemy.
	/// </summary>
	protected static void InvokeRpcRpcSetLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcSetLevel called on server.");
		}
		else
		{
			((Enemy)obj).RpcSetLevel((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcStartDir(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStartDir called on server.");
		}
		else
		{
			((Enemy)obj).RpcStartDir();
		}
	}

	protected static void InvokeRpcRpcBomb(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcBomb called on server.");
		}
		else
		{
			((Enemy)obj).RpcBomb();
		}
	}

	protected static void InvokeRpcRpcStartStun(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStartStun called on server.");
		}
		else
		{
			((Enemy)obj).RpcStartStun();
		}
	}

	/// <summary>
	/// Reads x, y, direction, velocity x and velocity y in CallRpcMove's write order; reordering
	/// either side would mix up the values.
	/// </summary>
	protected static void InvokeRpcRpcMove(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcMove called on server.");
		}
		else
		{
			((Enemy)obj).RpcMove(reader.ReadSingle(), reader.ReadSingle(), (int)reader.ReadPackedUInt32(), reader.ReadSingle(), reader.ReadSingle());
		}
	}

	protected static void InvokeRpcRpcShoot(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcShoot called on server.");
		}
		else
		{
			((Enemy)obj).RpcShoot();
		}
	}

	protected static void InvokeRpcRpcStunPlayer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcStunPlayer called on server.");
		}
		else
		{
			((Enemy)obj).RpcStunPlayer();
		}
	}

	protected static void InvokeRpcRpcBombPlayer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcBombPlayer called on server.");
		}
		else
		{
			((Enemy)obj).RpcBombPlayer();
		}
	}

	/// <summary>
	/// Each CallRpc method stops with an error unless a server is active. It then writes a header,
	/// the Rpc hash, this object's netId and any arguments, and passes them to SendRPCInternal.
	/// </summary>
	public void CallRpcSetLevel(int value)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcSetLevel called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcSetLevel);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)value);
		SendRPCInternal(networkWriter, 0, "RpcSetLevel");
	}

	public void CallRpcStartDir()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcStartDir called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcStartDir);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcStartDir");
	}

	public void CallRpcBomb()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcBomb called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcBomb);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcBomb");
	}

	public void CallRpcStartStun()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcStartStun called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcStartStun);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcStartStun");
	}

	public void CallRpcMove(float _x, float _y, int _direction, float _velocityX, float _velocityY)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcMove called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcMove);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(_x);
		networkWriter.Write(_y);
		// The int is sent as its unsigned bit pattern and cast back on read, so -90 arrives
		// unchanged.
		networkWriter.WritePackedUInt32((uint)_direction);
		networkWriter.Write(_velocityX);
		networkWriter.Write(_velocityY);
		SendRPCInternal(networkWriter, 0, "RpcMove");
	}

	public void CallRpcShoot()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcShoot called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcShoot);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcShoot");
	}

	public void CallRpcStunPlayer()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcStunPlayer called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcStunPlayer);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcStunPlayer");
	}

	public void CallRpcBombPlayer()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcBombPlayer called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcBombPlayer);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcBombPlayer");
	}

	/// <summary>
	/// Registers each command and Rpc hash with its Invoke handler so received messages reach the
	/// right method. It runs once, before the type is first used.
	/// </summary>
	static Enemy()
	{
		kCmdCmdGetLevel = -164695402;
		NetworkBehaviour.RegisterCommandDelegate(typeof(Enemy), kCmdCmdGetLevel, InvokeCmdCmdGetLevel);
		kRpcRpcSetLevel = -777192736;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcSetLevel, InvokeRpcRpcSetLevel);
		kRpcRpcStartDir = -858000535;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcStartDir, InvokeRpcRpcStartDir);
		kRpcRpcBomb = -353249216;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcBomb, InvokeRpcRpcBomb);
		kRpcRpcStartStun = -827755170;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcStartStun, InvokeRpcRpcStartStun);
		kRpcRpcMove = -352921233;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcMove, InvokeRpcRpcMove);
		kRpcRpcShoot = 1949669953;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcShoot, InvokeRpcRpcShoot);
		kRpcRpcStunPlayer = 342690649;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcStunPlayer, InvokeRpcRpcStunPlayer);
		kRpcRpcBombPlayer = 1013067585;
		NetworkBehaviour.RegisterRpcDelegate(typeof(Enemy), kRpcRpcBombPlayer, InvokeRpcRpcBombPlayer);
		NetworkCRC.RegisterBehaviour("Enemy", 0);
	}

	/// <summary>
	/// A full update writes only animName. A delta update writes the dirty-bit mask first, then
	/// animName when bit 1 is set. The mask is written even when nothing is dirty, so OnDeserialize
	/// can always read it.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool result = base.OnSerialize(writer, forceAll);
		if (forceAll)
		{
			writer.Write(animName);
			return true;
		}
		bool wroteDirtyBits = false;
		if ((syncVarDirtyBits & 1u) != 0u)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(animName);
		}
		if (!wroteDirtyBits)
		{
			writer.WritePackedUInt32(syncVarDirtyBits);
		}
		return wroteDirtyBits | result;
	}

	/// <summary>
	/// Mirrors OnSerialize: on the initial state it reads animName directly, otherwise it reads the
	/// mask and then animName only when bit 1 is set.
	/// </summary>
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		if (initialState)
		{
			animName = reader.ReadString();
			return;
		}
		int dirtyBits = (int)reader.ReadPackedUInt32();
		if ((dirtyBits & 1) != 0)
		{
			animName = reader.ReadString();
		}
	}
}
