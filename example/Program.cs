// The start: does the host's part for one campaign game, from the splash screen to the round's end,
// pressing the pad and the fire button as a player would, and prints what the scripts did.
using System;
using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        EngineHost.ShowLogs = false;
        Scenes.Install();
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("{0,6:0.0}s scene {1} loaded", Time.time, scene.name);
        SceneManager.LoadScene("Splash");
        Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen");
        Scenes.Frames(2);

        PlayerController player = Scenes.PlayLevel(1);
        var tiles = GameObject.Find("Chunk 0 0").transform.Cast<Transform>().GroupBy(t => t.name.Replace("(Clone)", ""));
        Console.WriteLine("level {0} from level{0}.txt: {1}", LoadScene.nameLevel + 1, string.Join(", ", tiles.Select(g => g.Count() + " " + g.Key)));
        Console.WriteLine("enemies by type: {0}, at levels {1}", string.Join(" ", Infor.iCountType), string.Join(" ", Infor.iCountLevelTank));
        int bricks = EngineHost.FindAll<Brick>().Count;
        bool over = false;
        GameData.Instate.NumbersEnemyChangeNotification += n => Console.WriteLine("{0,6:0.0}s enemies down: {1} of 20", Time.time, n);
        GameData.Instate.RoundEndNotification += victory =>
        {
            Console.WriteLine("{0,6:0.0}s round over: {1}", Time.time, victory ? "victory" : "game over");
            over = true;
        };

        VCDPadBase pad = Scenes.Find<VCDPadBase>();
        var seen = new HashSet<Enemy>();
        int life = GameData.Instate.Life, star = player.Star;
        string direction = "Up";
        for (int frame = 0; frame < 30 * 180 && !over && !EngineHost.QuitRequested; frame++)
        {
            // Each second, head for the nearest enemy along the longer axis; up while there is none.
            Enemy target = EngineHost.FindAll<Enemy>().OrderBy(e => Math.Abs(e.transform.position.x - player.transform.position.x) + Math.Abs(e.transform.position.y - player.transform.position.y)).FirstOrDefault();
            if (frame % 30 == 0 && target != null)
            {
                Vector3 d = target.transform.position - player.transform.position;
                direction = Math.Abs(d.x) > Math.Abs(d.y) ? (d.x > 0 ? "Right" : "Left") : (d.y > 0 ? "Up" : "Down");
            }
            pad.Up = direction == "Up";
            pad.Down = direction == "Down";
            pad.Left = direction == "Left";
            pad.Right = direction == "Right";
            if (frame % 12 == 0) CnInputManager.PressButton("Fire");
            EngineHost.Frame(1f / 30f);
            foreach (Enemy enemy in EngineHost.FindAll<Enemy>().Where(seen.Add))
            {
                Console.WriteLine("{0,6:0.0}s enemy {1} spawned at {2}", Time.time, enemy.GetType().Name, enemy.transform.position);
            }
            if (player && player.Star != star) Console.WriteLine("{0,6:0.0}s player star {1}", Time.time, star = player.Star);
            if (GameData.Instate.Life != life) Console.WriteLine("{0,6:0.0}s player lives {1}", Time.time, life = GameData.Instate.Life);
        }
        PlayerKillEnemy kills = player.EnemyKills;
        Console.WriteLine("after {0:0.0}s: {1} enemies spawned, {2} down; the player's kills by type {3} {4} {5} {6}; {7} bricks broken; {8} lives left",
            Time.time, seen.Count, GameData.Instate.NumbersEnemy, kills.numbersEnemyType_1, kills.numbersEnemyType_2,
            kills.numbersEnemyType_3, kills.numbersEnemyType_4, bricks - EngineHost.FindAll<Brick>().Count, GameData.Instate.Life);

        EventHandler.Instance.BackToMenu.Send();
        Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen" && Scenes.Find<MultiplayerCanvasUI>() != null);
        foreach (Exception e in EngineHost.Exceptions) Console.WriteLine("script error: " + e.Message);
    }
}
