/*
 * Drives the multiplayer flow on the real frame loop: a reachability check that refuses to start,
 * a LAN search that falls back to hosting, a peer that hears the host and fills slot 1, both
 * players readying and starting the level, and then each side's disconnect popup leading back to
 * the home screen. Wait mixes engine frames with wall-clock sleeps because sockets and broadcasts
 * progress in real time. ClosePopup checks the popup's place, text and paused time scale before it
 * clicks. Two more tests check that leaving the search never hosts, and that hub messages reach
 * only an active command component.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkTests
{
    /// <summary>Runs frames while real time passes (sockets, downloads) until the condition holds or the time is up.</summary>
    internal static bool Wait(Func<bool> condition, int milliseconds = 6000)
    {
        // The limit is wall-clock time, so the 6000 ms default means six real seconds, however
        // many frames run in between.
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition() && clock.ElapsedMilliseconds < milliseconds)
        {
            // Each pass steps one 1/30 s frame and then sleeps at least 10 ms so background I/O
            // can move on, which keeps a six-second wait to roughly 600 frames at most.
            EngineHost.Frame(1f / 30f);
            Thread.Sleep(10);
        }
        // Checks the condition again instead of trusting how the loop ended, so a condition that
        // turns true right at the deadline still passes.
        return condition();
    }

    static string Label(string name)
    {
        return Scenes.Find<Text>(name).text;
    }

    /// <summary>Clicks Close on the disconnect popup that CanvasLoading holds, and waits for the home screen.</summary>
    static void ClosePopup()
    {
        // Single requires exactly one "Close" label; the button is that label's parent and must
        // sit two levels below CanvasLoading.
        Transform button = EngineHost.FindAll<Text>().Single(t => t.text == "Close").transform.parent;
        Assert.Equal("CanvasLoading", button.parent.parent.name);
        Assert.Contains(EngineHost.FindAll<Text>(), t => t.text == "Disconnected \nPlease rematch the game");
        // The popup is expected to freeze play with time scale 0, and the click must restore it to
        // 1 before the scene change.
        Assert.Equal(0f, Time.timeScale);
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen");
        // Two extra frames let the home screen's objects start before the next step uses them.
        Scenes.Frames(2);
    }

    /// <summary>
    /// Records which managed thread delivered IpAddressHost, so the test can prove the message
    /// arrived on the frame loop's thread.
    /// </summary>
    class HostHeard : MonoBehaviour
    {
        public int thread;

        void OnMessage_IpAddressHost(string address)
        {
            thread = Environment.CurrentManagedThreadId;
        }
    }

    [Fact]
    public void LanGameHostsIsHeardByAPeerShowsNamesStartsForBothAndDisconnectsHome()
    {
        Game.Home();
        GameData.Instate.NamePlayer = "Host";
        MultiplayerCanvasUI canvas = Scenes.Find<MultiplayerCanvasUI>();
        MultiplayerManager manager = Scenes.Find<MultiplayerManager>();
        // Carrier-data reachability must make the click show the Disconnect panel and not start a
        // server; the finally restores LAN reachability even if the click throws.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        try
        {
            canvas.OnClickPlayMulti();
        }
        finally
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        Assert.NotNull(Scenes.Find<Transform>("Disconnect"));
        Assert.False(NetworkServer.active);
        canvas.OnClickOkDisconnect();
        Assert.Null(Scenes.Find<Transform>("Disconnect"));

        // Nobody advertises: after listening 2 s the game hosts and advertises itself.
        canvas.OnClickPlayMulti();
        Assert.True(Wait(() => NetworkServer.active));
        Assert.Equal("", Label("Message"));

        // A second game listening on the LAN hears the host and connects, on the frame loop's thread.
        HostHeard heard = new GameObject("Heard").AddComponent<HostHeard>();
        EventHandler.Instance.Register(heard);
        bool heardNone = false;
        // A second NetworkAddress listens as the peer, and its callback flags the case where
        // nothing was heard so the wait below ends either way.
        new NetworkAddress().ReceiveIpAddress(() => heardNone = true);
        Assert.True(Wait(() => Label("Message") != "" || heardNone));
        Assert.False(heardNone);
        Assert.Equal("You are connected \n Waitting host for select missions!", Label("Message"));
        // Loopback, because host and peer run in this one process.
        Assert.Equal("127.0.0.1", manager.networkAddress);
        Assert.Equal(Environment.CurrentManagedThreadId, heard.thread);

        // The transport's part: the guest's lobby player takes slot 1 and sends its name.
        MultiNetworkLobbyPlayer guest = UnityEngine.Object.Instantiate(manager.lobbyPlayerPrefab).GetComponent<MultiNetworkLobbyPlayer>();
        UnityEngine.Object.DontDestroyOnLoad(guest.gameObject);
        // Putting the guest in slot 1 and in lobbySlots stands in for what the transport does on a
        // real join.
        Scenes.Set(guest, "<slot>k__BackingField", (byte)1);
        manager.lobbySlots[1] = guest;
        guest.CallCmdNamePlayer("Guest");
        Assert.Equal("Guest", Label("NamePlayer2"));
        Assert.Equal("Host", Label("NamePlayer1"));

        // Both slots filled: the second ready report runs both callbacks.
        int ready = 0;
        // With both slots filled, the first report runs no callback and the second runs both:
        // ready goes 0, then 2.
        manager.CheckForReady(() => ready++);
        Assert.Equal(0, ready);
        manager.CheckForReady(() => ready++);
        Assert.Equal(2, ready);

        Animator curtain = LoadingScene.instance.GetComponent<Animator>();
        Assert.False(curtain.GetCurrentAnimatorStateInfo(0).IsName("Close"));
        guest.CallRpcLoading();
        Assert.True(curtain.GetCurrentAnimatorStateInfo(0).IsName("Close"));

        canvas.OnClickStart();
        Assert.True(Scenes.Until(() => EngineHost.FindAll<PlayerController>().Count == 2));
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        // Both tanks stand on y = -6.5, at x 0 and 4; OrderBy keeps the x check independent of
        // find order.
        Assert.Equal(new[] { -6.5f, -6.5f }, EngineHost.FindAll<PlayerController>().Select(p => p.transform.position.y));
        Assert.Equal(new[] { 0f, 4f }, EngineHost.FindAll<PlayerController>().Select(p => p.transform.position.x).OrderBy(x => x));

        // The other side drops: the host's popup leads back to the menu and stops the host.
        manager.OnLobbyServerDisconnect(new NetworkConnection());
        ClosePopup();
        Assert.False(NetworkServer.active);
        Assert.Empty(EngineHost.FindAll<PlayerController>());

        // The client's popup, when its host is gone, also loads the home screen.
        manager.OnLobbyClientDisconnect(new NetworkConnection());
        ClosePopup();
        Assert.False(NetworkClient.active);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LeavingTheSearchForAHostDoesNotHost()
    {
        Game.Home();
        Scenes.Find<MultiplayerCanvasUI>().OnClickPlayMulti();
        Scenes.Frames(3);
        Scenes.Find<MultiplayerCanvasUI>().OnClickBackToMenu();
        // The result is ignored: passing means the server stayed off for all three real seconds.
        Wait(() => NetworkServer.active, 3000);
        Assert.False(NetworkServer.active);
        Assert.Equal("HomeScreen", SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.Exceptions);
    }

    class BombSpy : CommandSend
    {
        public int bombs;

        protected override void Bomb()
        {
            bombs++;
        }
    }

    [Fact]
    public void NetworkMessagesReachTheServerCommandsWhileEnabled()
    {
        Game.Fresh();
        NetworkEventHandler hub = new GameObject("NetworkEventHandler").AddComponent<NetworkEventHandler>();
        BombSpy tank = new GameObject("Tank").AddComponent<BombSpy>();
        // One frame lets the new components start before any message is sent.
        Scenes.Frames(1);
        hub.Bomb.Send();
        Assert.Equal(1, tank.bombs);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        EngineHost.ShowLogs = true;
        Console.SetOut(log);
        try
        {
            // With logs shown, the handler's output goes to Console, which is captured here; the
            // log must end with the line "7".
            hub.PlayerHealth.Send(7);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.EndsWith(Environment.NewLine + "7" + Environment.NewLine, log.ToString());

        // While the tank is inactive a Bomb message is dropped, so the count stays 1, and it rises
        // to 2 once the tank is active again.
        tank.gameObject.SetActive(false);
        hub.Bomb.Send();
        Assert.Equal(1, tank.bombs);
        tank.gameObject.SetActive(true);
        hub.Bomb.Send();
        Assert.Equal(2, tank.bombs);
        Assert.Empty(EngineHost.Exceptions);
    }
}
