/*
 * Plays single-player rounds on the frame loop to check pad and joystick movement, bullet limits
 * by star level, what bullets break, where explosions land, enemy spawning and wear, each power-up
 * taken by the player or an enemy, and how rounds end. Helpers build each situation: Calm removes
 * the spawner, NewEnemy and Shot instantiate prefabs read by reflection, and Take moves an item
 * onto a taker for two frames. Get walks base types for a private field; Types caches the
 * spawner's prefab list in a static field so it outlives the spawner.
 */
using System;
using System.Linq;
using System.Reflection;
using CnControls;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class PlayTests
{
    [Fact]
    public void PadDrivesTheTankInLanesAndFiresBulletsLimitedByItsLevel()
    {
        PlayerController player = Game.Campaign(1);
        VCDPadBase pad = Scenes.Find<VCDPadBase>();

        pad.Up = true;
        Scenes.Frames(10);
        Assert.Equal(0f, player.transform.position.x);
        // Holding Up for ten frames moves the tank up without any sideways drift.
        Assert.True(player.transform.position.y > -6.2f);
        Assert.True(MasterAudio.IsPaused("engine1"));
        pad.Up = false;
        pad.Left = true;
        Scenes.Frames(2);
        // Turning left snaps the facing to 90 and the height to the lane at y = -6 before any
        // leftward move.
        Assert.Equal(90f, player.transform.rotation.eulerAngles.z);
        Assert.Equal(-6f, player.transform.position.y);
        Assert.True(player.transform.position.x < 0f);
        pad.Left = false;
        Scenes.Frames(1);
        // After release, one frame to settle, and then five more frames must leave the tank
        // exactly where it was.
        Vector3 stopped = player.transform.position;
        Scenes.Frames(5);
        Assert.Equal(stopped, player.transform.position);
        Assert.True(player.Anim.Paused);
        Assert.True(MasterAudio.IsPaused("engine2"));

        // Three presses two frames apart: star 1 allows one bullet on screen and star 3 allows
        // two; each round waits until every bullet is gone.
        foreach (int star in new[] { 1, 3 })
        {
            player.Star = star;
            for (int i = 0; i < 3; i++)
            {
                CnInputManager.PressButton("Fire");
                Scenes.Frames(2);
            }
            Assert.Equal(star == 1 ? 1 : 2, EngineHost.FindAll<BulletPlayer>().Count);
            Scenes.Until(() => Scenes.Find<BulletPlayer>() == null);
        }
        // Star is clamped to 1 through 4: 9 reads back as 4 and 0 as 1.
        player.Star = 9;
        Assert.Equal(4, player.Star);
        player.Star = 0;
        Assert.Equal(1, player.Star);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void JoystickDrivesFourWaysAndAnotherPlayersBulletStuns()
    {
        Game.Home();
        // Joystick = 1 picks the joystick over the pad, so no pad exists in the level.
        GameData.Instate.Joystick = 1;
        PlayerController player = Scenes.PlayLevel(1);
        Assert.Null(Scenes.Find<VCDPadBase>());

        // Each entry sets both axes and the expected facing; (1, 0.2) must still face right at
        // 270, so the larger axis decides.
        foreach (var turn in new[] { new { h = 0f, v = 1f, z = 0f }, new { h = 1f, v = 0.2f, z = 270f }, new { h = 0f, v = -1f, z = 180f }, new { h = -1f, v = 0f, z = 90f } })
        {
            CnInputManager.SetAxis("Horizontal", turn.h);
            CnInputManager.SetAxis("Vertical", turn.v);
            Scenes.Frames(3);
            Assert.Equal(turn.z, player.transform.rotation.eulerAngles.z);
            Assert.NotEqual(Vector2.zero, player.MRigidbody.velocity);
        }
        // The last turn left vertical at 0, so zeroing horizontal leaves no input and the velocity
        // must drop to zero.
        CnInputManager.SetAxis("Horizontal", 0f);
        Scenes.Frames(1);
        Assert.Equal(Vector2.zero, player.MRigidbody.velocity);

        // A bullet with no parent and speed 0 sits on the tank, standing for another player's hit.
        Shot(Get<GameObject>(player, "mBullet"), player.transform.position, 0f, 1, null).Speed = 0f;
        CnInputManager.SetAxis("Vertical", 1f);
        Scenes.Frames(2);
        Vector3 held = player.transform.position;
        CnInputManager.PressButton("Fire");
        Scenes.Frames(2);
        // Fire while stunned spawns no bullet.
        Assert.Null(Scenes.Find<BulletPlayer>());
        // The tank must hold still for about 80 frames after the hit and move again within 15
        // more.
        Scenes.Frames(78);
        Assert.Equal(held, player.transform.position);
        Scenes.Frames(15);
        Assert.True(player.transform.position.y > held.y);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BulletsBreakBricksBesideTheirLaneAndRocksOnlyAtDamageTwo()
    {
        PlayerController player = Calm();
        VCDPadBase pad = Scenes.Find<VCDPadBase>();
        pad.Left = true;
        // Drives left until x is at most -0.9, then a one-frame Up tap turns the tank and snaps it
        // to the lane at x = -1.
        Scenes.Until(() => player.transform.position.x <= -0.9f);
        pad.Left = false;
        pad.Up = true;
        Scenes.Frames(1);
        pad.Up = false;
        Scenes.Frames(1);
        Assert.Equal(-1f, player.transform.position.x);
        int bricks = EngineHost.FindAll<Brick>().Count;

        Fire();
        // One shot removes two bricks, the hit cell in column 6 and its neighbour in column 7, and
        // leaves row 18 standing.
        Assert.Equal(bricks - 2, EngineHost.FindAll<Brick>().Count);
        Assert.False(Tile(19, 6) || Tile(19, 7));
        Assert.True(Tile(18, 6) && Tile(18, 7));
        GameObject rock = Make<Rock>(Get<NetworkIdentity>(Scenes.Find<NewBoard>(), "prefabStone").gameObject, Scenes.Cell(21, 6)).gameObject;
        Fire();
        // The engine's bool test on a destroyed object is false, so true means the rock survived
        // the damage-1 shot.
        Assert.True(rock);
        player.Star = 4;
        Fire();
        // At star 4 the rock breaks, and the brick count is unchanged from before.
        Assert.False(rock);
        Assert.Equal(bricks - 2, EngineHost.FindAll<Brick>().Count);
        Fire();
        // The next star-4 shot removes four bricks, rows 18 and 17 in both columns, and leaves row
        // 16.
        Assert.Equal(bricks - 6, EngineHost.FindAll<Brick>().Count);
        Assert.False(Tile(18, 6) || Tile(18, 7) || Tile(17, 6) || Tile(17, 7));
        Assert.True(Tile(16, 6));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ExplosionsSpawnOnTheHitLaneAndReachFurtherAtDamageTwo()
    {
        Game.Campaign(1);
        GameObject bullet = Get<GameObject>(Scenes.Find<PlayerController>(), "mBullet");
        GameObject brick = Get<NetworkIdentity>(Scenes.Find<NewBoard>(), "prefabBrick").gameObject;
        Vector3 target = Scenes.Cell(22, 4);
        foreach (float z in new[] { 0f, 90f, 180f, 270f })
        {
            // travel is up rotated by z; side is travel turned a quarter clockwise and scaled to
            // 0.1, an offset off the lane. For z = 90: travel (-1, 0), side (0, 0.1).
            Vector3 travel = Quaternion.Euler(0f, 0f, z) * Vector3.up;
            Vector3 side = new Vector3(travel.y, -travel.x, 0f) * 0.1f;
            foreach (int damage in new[] { 1, 2 })
            {
                Brick hit = Make<Brick>(brick, target);
                // Starts 0.6 before the target and offset sideways by side.
                Shot(bullet, target - travel * 0.6f + side, z, damage, null);
                Scenes.Until(() => Scenes.Find<Explosion>() != null, 1f);
                Explosion explosion = Scenes.Find<Explosion>();
                // A vertical shot keeps its sideways x and takes the target's y; a horizontal one
                // keeps its y. Damage 2 adds 0.2 along travel: for z = 90 the result is (target.x
                // - 0.2, target.y + 0.1).
                Vector3 expected = z % 180f == 0f ? new Vector3(target.x + side.x, target.y, 0f) : new Vector3(target.x, target.y + side.y, 0f);
                expected += travel * (damage >= 2 ? 0.2f : 0f);
                Assert.True(Near(expected, explosion.transform.position), z + " " + damage + ": " + explosion.transform.position);
                Assert.False(hit);
                UnityEngine.Object.Destroy(explosion.gameObject);
                // Destroying the explosion and running a frame keeps the next find from returning
                // this one.
                Scenes.Frames(1);
            }
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EnemiesSpawnByTheMapsCountsAndLevelsAndFireOnTheirOwn()
    {
        Game.Campaign(1);
        // No enemy may appear in the first 80 frames.
        Scenes.Frames(80);
        Assert.Empty(EngineHost.FindAll<Enemy>());
        Scenes.Until(() => Scenes.Find<Enemy>() != null, 1f);
        float spawned = Time.time;
        Enemy first = Scenes.Find<Enemy>();
        Assert.IsType<EnemyTypeOne>(first);
        Assert.Equal(new Vector3(-4f, 5.5f, 0f), first.transform.position);
        Scenes.Frames(1);
        Assert.Equal("Level1", Get<tk2dSpriteAnimator>(first, "anim").CurrentClipName);
        Scenes.Frames(10);
        Assert.NotEqual(new Vector3(-4f, 5.5f, 0f), first.transform.position);
        Assert.True(Scenes.Until(() => Scenes.Find<BulletEnemy>() != null, 2.5f));
        Scenes.Until(() => EngineHost.FindAll<Enemy>().Count == 2, 2f);
        // The second enemy must follow the first by 3 s, give or take 0.05.
        Assert.InRange(Time.time - spawned, 2.95f, 3.05f);

        // After 30 * 58 more frames the count is 20, five of each type, with type four on the
        // Level2 clip; five more seconds add none.
        Scenes.Frames(30 * 58);
        var enemies = EngineHost.FindAll<Enemy>();
        Assert.Equal(20, enemies.Count);
        Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { typeof(EnemyTypeOne), typeof(EnemyTypeTwo), typeof(EnemyTypeThree), typeof(EnemyTypeFour) }.Select(t => enemies.Count(e => e.GetType() == t)));
        Assert.All(enemies, e => Assert.Equal(e is EnemyTypeFour ? "Level2" : "Level1", Get<tk2dSpriteAnimator>(e, "anim").CurrentClipName));
        Scenes.Frames(30 * 5);
        Assert.Equal(20, EngineHost.FindAll<Enemy>().Count);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BlockedEnemiesReSteerAndHitsWearThemDownToAKillCreditedByType()
    {
        PlayerController player = Game.Campaign(1);
        Enemy enemy = NewEnemy(0, new Vector3(-3.75f, -6.45f, 0f));
        // Upward makes every roll 10, so a re-steer always picks up.
        Scenes.Set(enemy, "_rnd", new Upward());
        Scenes.Frames(8);
        // Placed low, the enemy faces 180 after eight frames, turns to 0 within half a second and
        // then climbs above y = -6.4.
        Assert.Equal(180f, enemy.transform.rotation.eulerAngles.z);
        Assert.True(Scenes.Until(() => enemy.transform.rotation.eulerAngles.z == 0f, 0.5f));
        Scenes.Frames(6);
        Assert.True(enemy.transform.position.y > -6.4f);
        UnityEngine.Object.Destroy(enemy.gameObject);

        GameObject bullet = Get<GameObject>(player, "mBullet");
        PlayerKillEnemy kills = player.EnemyKills;
        for (int type = 0; type < 4; type++)
        {
            enemy = NewEnemy(type, Scenes.Cell(23, 1));
            // Level 2 takes three damage-1 hits: the clip shows Level2, then Level1, then the
            // third hit kills.
            enemy.LevelNumber = 2;
            Scenes.Frames(1);
            GameData.Instate.StunEnemy();
            for (int hit = 2; hit >= 1; hit--)
            {
                Shot(bullet, enemy.transform.position, 0f, 1, player);
                Scenes.Frames(2);
                Assert.Equal("Level" + hit, Get<tk2dSpriteAnimator>(enemy, "anim").CurrentClipName);
            }
            Shot(bullet, enemy.transform.position, 0f, 1, player);
            Scenes.Frames(2);
            Assert.False(enemy);
            Assert.Equal(type + 1, GameData.Instate.NumbersEnemy);
            // After the kill of this type the first type + 1 counters read 1 and the rest 0; for
            // type 1 that is {1, 1, 0, 0}.
            Assert.Equal(new[] { 1, 1, 1, 1 }.Take(type + 1).Concat(new int[3 - type]), new[] { kills.numbersEnemyType_1, kills.numbersEnemyType_2, kills.numbersEnemyType_3, kills.numbersEnemyType_4 });
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PowerUpsTakenByThePlayer()
    {
        PlayerController player = Calm();
        Enemy[] enemies = { NewEnemy(0, new Vector3(8f, 4.5f, 0f)), NewEnemy(3, new Vector3(-4f, 4.5f, 0f)) };
        Scenes.Frames(2);
        Transform wall = Scenes.Find<BrickParent>().transform;
        // The base wall starts with eight bricks; three are destroyed so the shovel's rebuild can
        // be seen.
        Assert.Equal(8, wall.childCount);
        foreach (Transform brick in wall.Cast<Transform>().Take(3))
        {
            UnityEngine.Object.Destroy(brick.gameObject);
        }

        Take<LifeItem>(player);
        Assert.Equal(4, GameData.Instate.Life);
        Take<SuperStar>(player);
        Take<StarItem>(player);
        // Two star items cap the tank at 4.
        Assert.Equal(4, player.Star);
        Take<ShovelItem>(player);
        Assert.Equal(8, wall.childCount);

        Take<StunItem>(player);
        Vector3 frozen = enemies[0].transform.position;
        // The stun keeps the enemy still and its gun quiet for 30 * 9 frames, and the enemy moves
        // again within 45 more.
        Scenes.Frames(30 * 9);
        Assert.Equal(frozen, enemies[0].transform.position);
        Assert.Null(Scenes.Find<BulletEnemy>());
        Scenes.Frames(45);
        Assert.NotEqual(frozen, enemies[0].transform.position);

        Take<Armor>(player);
        Assert.Equal("PlayerArmor", player.gameObject.tag);
        // A damage-0 enemy shot fired down from one unit above the armoured tank must vanish and
        // cost no life.
        Shot(EnemyBullet(), player.transform.position + Vector3.up, 180f, 0, null);
        Scenes.Frames(10);
        Assert.Null(Scenes.Find<BulletEnemy>());
        Assert.Equal(4, GameData.Instate.Life);
        Take<BombItem>(player);
        // The bomb destroys both enemies and credits them as kills.
        Assert.All(enemies, e => Assert.False(e));
        Assert.Equal(2, GameData.Instate.NumbersEnemy);
        Scenes.Frames(30 * 10);
        // The armour is gone after 30 * 10 frames.
        Assert.Equal("Player", player.gameObject.tag);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PowerUpsTakenByAnEnemyStrikeThePlayersAndTheBase()
    {
        PlayerController player = Calm();
        Enemy enemy = NewEnemy(0, new Vector3(-4f, 4.5f, 0f));
        Scenes.Frames(2);
        GameData.Instate.StunEnemy();
        foreach (Type item in new[] { typeof(LifeItem), typeof(StarItem), typeof(SuperStar), typeof(Armor) })
        {
            // An enemy taking life, star, super star or armour gives the player nothing: three
            // lives, star 1, plain tag.
            Take(item, enemy);
        }
        Assert.Equal(3, GameData.Instate.Life);
        Assert.Equal(1, player.Star);
        Assert.Equal("Player", player.gameObject.tag);

        Take<ShovelItem>(enemy);
        // A shovel taken by an enemy strips every brick from the base wall.
        Assert.Equal(0, Scenes.Find<BrickParent>().transform.childCount);
        VCDPadBase pad = Scenes.Find<VCDPadBase>();
        pad.Up = true;
        Scenes.Frames(2);
        Assert.True(player.transform.position.y > -6.5f);
        pad.Up = false;
        Take<BombItem>(enemy);
        Assert.Equal(2, GameData.Instate.Life);
        // A bomb taken by an enemy costs the player a life and puts the tank back at (0, -6.5).
        Assert.Equal(new Vector3(0f, -6.5f, 0f), player.transform.position);
        Take<StunItem>(enemy);
        pad.Up = true;
        // A stun taken by an enemy freezes the player for about 80 frames, and the tank moves
        // again within 15 more.
        Scenes.Frames(80);
        Assert.Equal(new Vector3(0f, -6.5f, 0f), player.transform.position);
        Scenes.Frames(15);
        Assert.True(player.transform.position.y > -6.5f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RoundsEndByTheBaseLivesOrTwentyKillsThenReplayOrMenu()
    {
        PlayerController player = Game.Campaign(1);
        bool? victory = null;
        GameData.Instate.RoundEndNotification += v => victory = v;
        GameObject enemyBullet = EnemyBullet();
        Shot(enemyBullet, new Vector3(2f, -4.5f, 0f), 180f, 0, null);
        Scenes.Frames(15);
        // The first shot at the base takes two of its eight wall bricks and does not end the
        // round.
        Assert.Equal(6, Scenes.Find<BrickParent>().transform.childCount);
        Assert.Null(victory);
        Shot(enemyBullet, new Vector3(2f, -4.5f, 0f), 180f, 0, null);
        Scenes.Frames(15);
        // The second shot reaches the base: defeat, controls off and the BaseDestroy clip.
        Assert.False(victory);
        Assert.False(player.enabled);
        Assert.Equal("BaseDestroy", Scenes.Find<BaseScript>().GetComponent<tk2dSpriteAnimator>().CurrentClipName);

        EventHandler.Instance.ReplayGame.Send();
        // Replay counts once a different tank exists, and two frames later it must be enabled.
        Assert.True(Scenes.Until(() => Scenes.Find<PlayerController>() != null && Scenes.Find<PlayerController>() != player));
        Scenes.Frames(2);
        player = Scenes.Find<PlayerController>();
        Assert.True(player.enabled);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        victory = null;
        for (int life = 2; life >= 0; life--)
        {
            // Each hit on the tank costs a life, 2, 1, then 0, and the last one ends the round in
            // defeat.
            Shot(enemyBullet, player.transform.position + Vector3.up, 180f, 1, null);
            Scenes.Frames(10);
            Assert.Equal(life, GameData.Instate.Life);
        }
        Assert.False(victory);

        EventHandler.Instance.ReplayGame.Send();
        Scenes.Until(() => Scenes.Find<PlayerController>() != null && Scenes.Find<PlayerController>() != player);
        Scenes.Frames(2);
        player = Scenes.Find<PlayerController>();
        victory = null;
        Assert.Equal(0, GameData.Instate.NumbersEnemy);
        // Replay resets the kills to 0; starting from 19, one more kill reaches 20 and wins the
        // round.
        GameData.Instate.NumbersEnemy = 19;
        Enemy enemy = NewEnemy(0, Scenes.Cell(23, 1));
        Scenes.Frames(2);
        Assert.Null(victory);
        Shot(Get<GameObject>(player, "mBullet"), enemy.transform.position, 0f, 1, player);
        Scenes.Frames(2);
        Assert.Equal(20, GameData.Instate.NumbersEnemy);
        Assert.True(victory);

        EventHandler.Instance.BackToMenu.Send();
        Assert.True(Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen" && Scenes.Find<MultiplayerCanvasUI>() != null));
        Assert.Null(Scenes.Find<PlayerController>());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Enemy.RandomDir's roll of 1 to 20: up.</summary>
    class Upward : System.Random
    {
        /// <summary>
        /// Returns 10 whatever the bounds.
        /// </summary>
        public override int Next(int minValue, int maxValue)
        {
            return 10;
        }
    }

    static void Fire()
    {
        CnInputManager.PressButton("Fire");
        Scenes.Frames(2);
        // Waits up to 3 s for every player bullet to be gone, then two frames more so broken tiles
        // leave the find results.
        Scenes.Until(() => Scenes.Find<BulletPlayer>() == null, 3f);
        Scenes.Frames(2);
    }

    static bool Tile(int row, int col)
    {
        // Cells match within the tolerance of Near rather than by exact equality.
        return EngineHost.FindAll<ItemGroundCanDestroy>().Any(t => Near(t.transform.position, Scenes.Cell(row, col)));
    }

    static bool Near(Vector3 a, Vector3 b)
    {
        // Only x and y are compared, within 1e-4; z is ignored.
        return Math.Abs(a.x - b.x) < 1e-4f && Math.Abs(a.y - b.y) < 1e-4f;
    }

    static void Take<T>(Component taker)
    {
        Take(typeof(T), taker);
    }

    static void Take(Type item, Component taker)
    {
        // Takes the first item of exactly that type, not a subclass; First throws if there is
        // none.
        Component found = EngineHost.FindAll<Component>().First(c => c.GetType() == item);
        found.transform.position = taker.transform.position;
        Scenes.Frames(2);
        // Two frames on the taker must be enough for the item to be used up.
        Assert.False(found);
    }

    /// <summary>
    /// Static, so it keeps its value across tests run in the same process.
    /// </summary>
    static NetworkIdentity[] enemyTypes;

    /// <summary>The first level without its spawner: only the enemies a test places play.</summary>
    static PlayerController Calm()
    {
        PlayerController player = Game.Campaign(1);
        // Types runs before the spawner is destroyed, so the cache holds this level's prefabs.
        Types();
        UnityEngine.Object.Destroy(Scenes.Find<LevelManager>().gameObject);
        return player;
    }

    static NetworkIdentity[] Types()
    {
        LevelManager manager = Scenes.Find<LevelManager>();
        // Refreshes only while a spawner exists; otherwise it returns the array cached earlier.
        if (manager != null)
        {
            enemyTypes = Get<NetworkIdentity[]>(manager, "enemyTypes");
        }
        return enemyTypes;
    }

    static Enemy NewEnemy(int type, Vector3 at)
    {
        return Make<Enemy>(Types()[type].gameObject, at);
    }

    static GameObject EnemyBullet()
    {
        return Get<GameObject>(Types()[0].GetComponent<Enemy>(), "mBullet");
    }

    static T Make<T>(GameObject prefab, Vector3 at, float z = 0f)
    {
        // Instantiates the prefab turned z degrees about the view axis.
        return ((GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.Euler(0f, 0f, z))).GetComponent<T>();
    }

    static Bullet Shot(GameObject prefab, Vector3 at, float z, int damage, object parent)
    {
        Bullet bullet = Make<Bullet>(prefab, at, z);
        bullet.Damage = damage;
        // Speed is forced to 6 whatever the prefab says.
        bullet.Speed = 6f;
        // Set by reflection; tests pass the player when a kill should be credited and null for an
        // unowned shot.
        Scenes.Set(bullet, "parent", parent);
        return bullet;
    }

    static T Get<T>(object target, string field)
    {
        // Searches each level from the runtime type upward with DeclaredOnly, so private fields of
        // base types are found; the first level that declares the field wins.
        for (Type t = target.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                return (T)f.GetValue(target);
            }
        }
    }
}
