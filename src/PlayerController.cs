using System;
using System.Collections;
using System.Collections.Generic;
using CnControls;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The player's tank. The local player moves through the IMove states (Moving, Stop, CantMove) and
/// fires from the on-screen fire control; Star picks the PlayerLevel that sets speed, bullets and
/// damage. An enemy bullet costs a life and respawns the tank, unless the Armor shield is up.
/// </summary>
public class PlayerController : GARLAVIOTankBase, IApplyDamage
{
    [SerializeField]
    private tk2dSpriteAnimator anim;
    [SerializeField]
    private Rigidbody2D mRigidbody;
    [SerializeField]
    private GameObject mBullet;
    [SerializeField]
    private float stunTime;
    [SerializeField]
    private float armorTime;
    /// <summary>
    /// GameData.Life at the start of a round.
    /// </summary>
    [SerializeField]
    private int lives;

    public PlayerKillEnemy EnemyKills = new PlayerKillEnemy();

    /// <summary>
    /// Star 1 to 4 in order: faster bullets, then two bullets, then damage 2, which breaks rock.
    /// </summary>
    private List<PlayerLevel> levels = new List<PlayerLevel>()
    {
        new PlayerLevel(1, 1, 2f, 6f, "lv 1_play tank 1_1", "lv 1_play tank 1"),
        new PlayerLevel(1, 1, 2f, 9f, "lv 2_play tank 1_1", "lv 2_play tank 1"),
        new PlayerLevel(2, 1, 2f, 9f, "lv 3_play tank 1_1", "lv 3_play tank 1"),
        new PlayerLevel(2, 2, 2f, 9f, "lv 4_play tank 1_1", "lv 4_play tank 1")
    };
    private int star = 1;
    private IMove currentStateMove;
    private IMove movingState;
    private IMove stopState;
    private IMove cantMoveState;
    private List<GameObject> bullets = new List<GameObject>();
    private Vector3 spawnPosition;

    public tk2dSpriteAnimator Anim
    {
        get { return anim; }
    }

    public Rigidbody2D MRigidbody
    {
        get { return mRigidbody; }
    }

    public PlayerLevel CurrentLevel
    {
        get { return levels[star - 1]; }
    }

    internal IMove CurrentStateMove
    {
        get { return currentStateMove; }
        set { currentStateMove = value; }
    }

    internal IMove MovingState
    {
        get { return movingState; }
    }

    internal IMove StopState
    {
        get { return stopState; }
    }

    /// <summary>
    /// Capped to 1..4, since StarItem adds without a cap.
    /// </summary>
    public int Star
    {
        get { return star; }
        set
        {
            star = Mathf.Clamp(value, 1, levels.Count);
            anim.Play(CurrentLevel.Animation);
        }
    }

    private void Awake()
    {
        movingState = new Moving(this);
        stopState = new Stop(this);
        cantMoveState = new CantMove(this);
        currentStateMove = stopState;
    }

    private void Start()
    {
        spawnPosition = transform.position;
        GameData.Instate.Life = lives;
        GameData.Instate.StunPlayerNotification += StunByEnemy;
        GameData.Instate.BombPlayerNotification += BombByEnemy;
        GameData.Instate.RoundEndNotification += RoundEnd;
        anim.Play(CurrentLevel.Animation);
    }

    private void OnDestroy()
    {
        GameData.Instate.StunPlayerNotification -= StunByEnemy;
        GameData.Instate.BombPlayerNotification -= BombByEnemy;
        GameData.Instate.RoundEndNotification -= RoundEnd;
    }

    private void Update()
    {
        if (!isLocalPlayer)
        {
            return;
        }
        currentStateMove.Update();
        if (CnInputManager.GetButtonDown("Fire") && currentStateMove != cantMoveState)
        {
            Fire();
        }
    }

    /// <summary>
    /// At most NumbersBulletMax of this tank's bullets fly at once.
    /// </summary>
    private void Fire()
    {
        bullets.RemoveAll(b => b == null);
        if (bullets.Count >= CurrentLevel.NumbersBulletMax)
        {
            return;
        }
        GameObject bullet = Instantiate(mBullet, transform.position, transform.rotation) as GameObject;
        BulletPlayer shot = bullet.GetComponent<BulletPlayer>();
        shot.Parent = this;
        shot.Damage = CurrentLevel.Damage;
        shot.Speed = CurrentLevel.SpeedBullet;
        bullets.Add(bullet);
    }

    /// <summary>
    /// Snaps to the half-unit grid as Enemy does, keeping the tank in its lane after a turn.
    /// </summary>
    public void OffsetPosition()
    {
        transform.position = new Vector3((float)Math.Round(transform.position.x * 2f, MidpointRounding.AwayFromZero) / 2f, (float)Math.Round(transform.position.y * 2f, MidpointRounding.AwayFromZero) / 2f, 0f);
    }

    /// <summary>
    /// Another player's bullet, or a stun taken by an enemy: no move for stunTime.
    /// </summary>
    public void StunByEnemy()
    {
        currentStateMove = cantMoveState;
        cantMoveState.Start();
        StartCoroutine(EndStun());
    }

    private IEnumerator EndStun()
    {
        yield return new WaitForSeconds(stunTime);
        currentStateMove = stopState;
        stopState.Start();
    }

    public void ApplyDamage(object _obj = null, int _damage = 0)
    {
        if (gameObject.tag == "PlayerArmor")
        {
            return;
        }
        MasterAudio.PlaySound("player_explode");
        GameData.Instate.Life--;
        if (GameData.Instate.Life > 0)
        {
            RespawnPlayer();
        }
        else
        {
            GameData.Instate.GameOver();
        }
    }

    private void BombByEnemy()
    {
        ApplyDamage();
    }

    public void RespawnPlayer()
    {
        transform.position = spawnPosition;
        transform.rotation = Quaternion.identity;
        currentStateMove = stopState;
        stopState.Start();
    }

    /// <summary>
    /// The round is over: the tank stops and takes no more input.
    /// </summary>
    private void RoundEnd(bool victory)
    {
        currentStateMove = cantMoveState;
        cantMoveState.Start();
        enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<Armor>() != null)
        {
            StartCoroutine(Shield());
        }
    }

    /// <summary>
    /// The Armor pickup's shield: enemy bullets do nothing while the tag is "PlayerArmor".
    /// </summary>
    private IEnumerator Shield()
    {
        gameObject.tag = "PlayerArmor";
        yield return new WaitForSeconds(armorTime);
        gameObject.tag = "Player";
    }
}
