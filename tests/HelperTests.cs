/*
 * Checks the game's small helpers from a fresh start. These cover time formatting, the counting
 * score text, delayed calls and loaders that each make a helper object and remove it when done,
 * the singleton bases, tweens, saving and downloading pictures, the event hubs, quaternion turns,
 * prefs, object lifetimes and logging. The frame counts imply 30 frames a second: 15 frames into a
 * one-second move, the object is halfway.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DarkTonic.MasterAudio;
using JALMENIA.Models;
using JALMENIA.Pattern;
using JALMENIA.Util;
using StbImageSharp;
using UnityEngine;

public class HelperTests
{
    [Fact]
    public void SecondsReadAsMinutesAndATextCountsUpToExactlyItsEnd()
    {
        Game.Fresh();
        // 125 seconds is 2 minutes and 5 seconds, and 3599 is the largest count below an hour.
        Assert.Equal("02:05", 125.FloatToTimeToString());
        Assert.Equal("59:59", 3599.FloatToTimeToString());

        tk2dTextMesh score = new GameObject("Score").AddComponent<tk2dTextMesh>();
        score.text = "old";
        MasterAudio.SoundsPlayed.TryGetValue("score", out int sounds);
        int calls = 0;
        // 10 in 4.5 ticks: 2.2 a tick, the fifth tick passes 10.
        score.EffectString(10f, 4.5f, 1f, () => calls++);
        // The old text is gone and nothing shows through frame 28; by frame 34 the first tick
        // shows 2.2 as 2.
        Scenes.Frames(28);
        Assert.Equal("", score.text);
        Scenes.Frames(6);
        Assert.Equal("2", score.text);
        Scenes.Frames(60);
        Assert.Equal("10", score.text);
        Assert.Equal(1, calls);
        // One score sound plays per tick, five in all, and the callback runs once when the text
        // reaches exactly 10.
        Assert.Equal(sounds + 5, MasterAudio.SoundsPlayed["score"]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void JalmeniaCallsBackOnceAndItsHelperObjectsAreGone()
    {
        Game.Fresh();
        int fired = 0;
        // 0.5 s is 15 frames, so after 12 frames the call is still waiting on its Invoker; after
        // 42 it has run once and the Invoker is gone.
        General.Invoke(0.5f, () => fired++);
        Scenes.Frames(12);
        Assert.Equal(0, fired);
        Assert.NotNull(Scenes.Find<Invoker>());
        Scenes.Frames(30);
        Assert.Equal(1, fired);
        Assert.Null(Scenes.Find<Invoker>());

        // Case is ignored, and a name that is not a member gives none instead of an exception.
        Assert.Equal(TypeSquare.brick, General.ParseEnum<TypeSquare>("BRICK"));
        Assert.Equal(TypeSquare.none, General.ParseEnum<TypeSquare>("lava"));

        Texture2D shot = null;
        // The screenshot arrives a frame later, sized to the screen, and its ScreenshotMaker is
        // gone by then.
        JALMENIA.Util.Screen.TakeScreenshot(t => shot = t);
        Assert.Null(shot);
        Scenes.Frames(1);
        Assert.Equal(UnityEngine.Screen.width, shot.width);
        Assert.Equal(UnityEngine.Screen.height, shot.height);
        Assert.Null(Scenes.Find<ScreenshotMaker>());

        bool loaded = false;
        // The texture starts non-null, so the null check proves the failed download called back
        // with null.
        Texture2D web = new Texture2D(1, 1);
        Loader.LoadWebTexture("http://127.0.0.1:9/logo.png", t => { web = t; loaded = true; });
        // Wait runs in real time because the download does not advance with frames.
        Assert.True(NetworkTests.Wait(() => loaded));
        Assert.Null(web);
        Scenes.Frames(1);
        Assert.Null(Scenes.Find<WWWTextureLoader>());

        GameObject prefab = EngineHost.Prefab("Gift");
        // Registering the prefab lets LoadPrefab resolve the path, and the very same object comes
        // back.
        EngineHost.RegisterResource("Prefabs/Gift", prefab);
        GameObject got = null;
        Loader.LoadPrefab("Prefabs/Gift", g => got = g);
        Scenes.Frames(2);
        Assert.Same(prefab, got);
        Assert.Null(Scenes.Find<PrefabAsyncLoader>());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// These empty classes give the singleton bases concrete types to test.
    /// </summary>
    public class Made : Singleton<Made>
    {
    }

    public class Placed : Singleton<Placed>
    {
    }

    public class Plain : NonMonoSingleton<Plain>
    {
    }

    [Fact]
    public void SingletonsCreateOrReuseAndAreFoundAgainAfterADestroy()
    {
        Game.Fresh();
        // With no instance in the scene, Instance makes a GameObject named after the class and
        // reuses it afterwards.
        Made made = Made.Instance;
        Assert.Equal("Made", made.name);
        Assert.Same(made, Made.Instance);
        Assert.Single(EngineHost.FindAll<Made>());

        // An instance already in the scene is what Instance returns; once it is destroyed, the
        // next call makes a new one.
        Placed placed = new GameObject("Scene object").AddComponent<Placed>();
        Assert.Same(placed, Placed.Instance);
        UnityEngine.Object.Destroy(placed.gameObject);
        Scenes.Frames(1);
        Assert.Empty(EngineHost.FindAll<Placed>());
        Placed again = Placed.Instance;
        Assert.NotNull(again);
        Assert.NotSame(placed, again);

        Assert.NotNull(Plain.Instance);
        Assert.Same(Plain.Instance, Plain.Instance);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TweensReachTheirTargetAndPicturesRoundTrip()
    {
        Game.Fresh();
        GameObject go = new GameObject("Moved");
        int done = 0;
        // Both tweens run together on one object; each completion runs once, the SA_ValuesTween
        // component is removed and the GameObject survives.
        go.MoveTo(new Vector3(2f, 1f, 0f), 1f, OnCompleteAction: () => done++);
        go.ScaleTo(new Vector3(3f, 3f, 1f), 1f, OnCompleteAction: () => done++);
        Scenes.Frames(15);
        Assert.Equal(0, done);
        Assert.InRange(go.transform.position.x, 0.9f, 1.1f);
        Scenes.Frames(30);
        Assert.Equal(2, done);
        Assert.Equal(new Vector3(2f, 1f, 0f), go.transform.position);
        Assert.Equal(new Vector3(3f, 3f, 1f), go.transform.localScale);
        Assert.True(go);
        Assert.Null(go.GetComponent<SA_ValuesTween>());

        string path = Application.persistentDataPath + "/Picture.png";
        SaveReadPicture.SavePicture(new Texture2D(7, 3), path);
        Sprite read = SaveReadPicture.ReadPicture(path);
        Assert.Equal(7, read.texture.width);
        Assert.Equal(3, read.texture.height);
        // ToSprite wraps the same texture object, not a copy.
        Assert.Same(read.texture, read.texture.ToSprite().texture);

        // An RGB picture with filtered rows, as image tools write it, served from this machine.
        byte[] rgb = new byte[5 * 4 * 3];
        // i × 7 wraps past 255, giving a varied pattern that must come back byte for byte.
        for (int i = 0; i < rgb.Length; i++) rgb[i] = (byte)(i * 7);
        var png = new MemoryStream();
        new StbImageWriteSharp.ImageWriter().WritePng(rgb, 5, 4, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
        // Binding to port 0 lets the system pick a free port; the listener is stopped at once so
        // the HTTP server can take it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // Only the first request is answered, with the PNG bytes.
        server.GetContextAsync().ContinueWith(c => { c.Result.Response.OutputStream.Write(png.ToArray()); c.Result.Response.Close(); });
        Texture2D web = null;
        Loader.LoadWebTexture("http://127.0.0.1:" + port + "/map.png", t => web = t);
        Assert.True(NetworkTests.Wait(() => web != null));
        server.Stop();
        SaveReadPicture.SavePicture(web, path);
        // Saving the downloaded texture and decoding the file as RGB must give back the same 5 by
        // 4 pixels.
        ImageResult saved = ImageResult.FromMemory(File.ReadAllBytes(path), StbImageSharp.ColorComponents.RedGreenBlue);
        Assert.Equal(new[] { 5, 4, 5, 4 }, new[] { web.width, web.height, saved.Width, saved.Height });
        Assert.Equal(rgb, saved.Data);
        SaveReadPicture.DeleteFile(path);
        Assert.False(File.Exists(path));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EventHubsRaiseTheirOwnEventsAndRotationsChangeTheVariable()
    {
        Game.Fresh();
        var indices = new List<int>();
        var list = new CustomList<string>();
        // OnAdd passes the new item's index as its sender.
        list.OnAdd += (sender, e) => indices.Add((int)sender);
        list.Add("a");
        list.Add("b");
        Assert.Equal(new[] { 0, 1 }, indices);
        Assert.Equal(new[] { "a", "b" }, list);

        var pauses = new List<bool>();
        OptionSingleton.Instance.Pause = false;
        OptionSingleton.EventBoolChange paused = v => pauses.Add(v);
        OptionSingleton.Instance.PauseGame += paused;
        OptionSingleton.Instance.Pause = true;
        // Setting Pause to the value it already holds raises nothing, so three sets raise two
        // events.
        OptionSingleton.Instance.Pause = true;
        OptionSingleton.Instance.Pause = false;
        OptionSingleton.Instance.PauseGame -= paused;
        Assert.Equal(new[] { true, false }, pauses);

        string used = "";
        ItemSingleton items = ItemSingleton.Instance;
        ItemSingleton.DelegateItem bomb = () => used += "B", stun = () => used += "S", strong = () => used += "W", armor = () => used += "A";
        items.useItemBomb += bomb;
        items.useItemStun += stun;
        items.useItemStrong += strong;
        items.useItemAmmor += armor;
        // Each call raises only its own event, in call order; after unsubscribing, ItemBomb adds
        // nothing.
        items.ItemAmmor();
        items.ItemStrong();
        items.ItemStun();
        items.ItemBomb();
        items.useItemBomb -= bomb;
        items.useItemStun -= stun;
        items.useItemStrong -= strong;
        items.useItemAmmor -= armor;
        items.ItemBomb();
        Assert.Equal("AWSB", used);

        Quaternion q = Quaternion.identity;
        // Each call changes the variable it is called on; in the order Left, Down, Right, Up its z
        // angle reads 90, 180, 270 and 0.
        q.Left();
        Assert.Equal(90f, q.eulerAngles.z);
        q.Down();
        Assert.Equal(180f, q.eulerAngles.z);
        q.Right();
        Assert.Equal(270f, q.eulerAngles.z);
        q.Up();
        Assert.Equal(0f, q.eulerAngles.z);
    }

    [Fact]
    public void PrefsLifetimesAndLogsKeepTheirRules()
    {
        Game.Home();
        // A lower level 3 does not replace the best of 5, while a later 7 does.
        MyGA.UnlockLevel(5, true);
        MyGA.UnlockLevel(3, true);
        Assert.Equal(5, PlayerPrefs.GetInt("BestLevel"));
        MyGA.UnlockLevel(7, false);
        Assert.Equal(7, PlayerPrefs.GetInt("BestLevel"));
        Scenes.Find<test>().DeleteAllKey();
        Assert.False(PlayerPrefs.HasKey("BestLevel"));

        GameObject spark = new GameObject("Spark");
        spark.AddComponent<DestroyObjectOverTime>().lifetime = 0.5f;
        GameObject kept = new GameObject("Effect");
        kept.AddComponent<DontDestroyEffect>();
        GameObject plain = new GameObject("Plain");
        // The spark's 0.5 s lifetime is 15 frames, so it is alive after 12 frames and gone after
        // 18; a scene load removes plain objects but keeps one carrying DontDestroyEffect.
        Scenes.Frames(12);
        Assert.True(spark);
        Scenes.Frames(6);
        Assert.False(spark);
        Scenes.Load("Splash");
        Assert.True(kept);
        Assert.False(plain);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        EngineHost.ShowLogs = true;
        Console.SetOut(log);
        try
        {
            // Each line is the sender's type name in brackets, with Error: or Warning: in front
            // for Err and Warn.
            CLog.Log(this, "hi");
            CLog.Err(kept, "bad");
            CLog.Warn(1, "odd");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(new[] { "[HelperTests] hi", "Error: [GameObject] bad", "Warning: [Int32] odd" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));

        long now = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        // NowMilliseconds is read after now, so it must lie between 0 and 1000 ms above the
        // DateTime tick count in milliseconds.
        Assert.InRange(Utility.NowMilliseconds - now, 0, 1000);
        Assert.Empty(EngineHost.Exceptions);
    }
}
