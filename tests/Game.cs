using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a fresh run of the game: a new data folder, the game's static state as the
/// player starts it, and the engine stand-in with the example's scene builders.
/// </summary>
public static class Game
{
    public static void Fresh()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        typeof(GameData).GetField("instate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        LoadScene.nameLevel = 0;
        Infor.isDraw = false;
        Infor.isMission = false;
        Infor.stateCreateBoard = CreateBoardStates.HomeScreenPlay;
        ListCusomMap.ListCustomMap.Clear();
        ListCusomMap.KeyMap = string.Empty;
        ListCusomMap.NumberKey = 0;
        Scenes.Install();
    }

    /// <summary>A fresh game at its home screen, reached as the player reaches it.</summary>
    public static void Home()
    {
        Fresh();
        SceneManager.LoadScene("LoaddingScene");
        Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen");
        Scenes.Frames(2);
    }

    /// <summary>A fresh game's home screen, then the level through its buttons.</summary>
    public static PlayerController Campaign(int level = 1)
    {
        Home();
        return Scenes.PlayLevel(level);
    }
}
