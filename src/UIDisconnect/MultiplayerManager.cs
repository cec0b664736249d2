/*
 * Lobby network manager whose OnMessage_ handlers drive single and multiplayer sessions,
 * registering with EventHandler while enabled. Hosting a multiplayer game starts only when
 * NetworkAddress.ReceiveIpAddress calls back, then sends this address; joining sets the address
 * and starts a client. Game players are collected as scenes load and placed by lobby slot, and the
 * back and replay paths destroy them and reset that list. A disconnect on either side pauses time
 * and builds a popup in code from the UIDisconnect wrappers, and its Close button tears the
 * session down.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UIDisconnect;

[RequireComponent(typeof(EventHandler))]
public class MultiplayerManager : NetworkLobbyManager
{
    /// <summary>
    /// Replaced on each multiplayer start. BackToMenu closes its _UpdClinet when set.
    /// </summary>
    private NetworkAddress network = new NetworkAddress();
    /// <summary>
    /// Game-player transforms added on each scene load; only the back paths replace the list.
    /// </summary>
    private List<Transform> players = new List<Transform>();
    private List<tk2dCameraAnchor> lobbyPlayers = new List<tk2dCameraAnchor>();
    /// <summary>
    /// Spawn positions indexed by lobby slot; only slots 0 and 1 have an entry.
    /// </summary>
    private List<Vector3> pos = new List<Vector3>()
    {
        new Vector3 (0,-6.5f,0),
        new Vector3 (4,-6.5f,0)
    };
    [SerializeField]
    private NetworkIdentity Maps;
    private List<Boolean> playersReady = new List<Boolean>();
    /// <summary>
    /// Ready reports counted since CheckForReady last fired; ReplayGame also resets it.
    /// </summary>
    private int numbersPlayerReady;
    public Action allReadyReadyCallback;
    private bool isClickReplayToStartGame;
    public Sprite bg;
    public Sprite bgButton;
    public Sprite bgPopup;
    public Font font;
    /// <summary>
    /// Set when the server side handles a disconnect. It keeps the client handler from opening a
    /// second popup and stops Close from loading HomeScreen directly. Close clears it again.
    /// </summary>
    private bool isServer;
    protected virtual void OnEnable()
    {
        if (EventHandler.Instance != null)
            EventHandler.Instance.Register(this);
    }
    protected virtual void OnDisable()
    {
        if (EventHandler.Instance != null)
            EventHandler.Instance.Unregister(this);
    }
    void Start()
    {
        ServerChangeScene(offlineScene);
    }
    public List<Boolean> PlayersReady
    { get { return playersReady; } }
    #region Response Event From API

    /// <summary>
    /// Counts one ready report per call and queues its callback. Filled slots are counted up to the
    /// first empty slot; when the reports match that count, every queued callback runs once and the
    /// counters reset. With two filled slots and a third empty, the second call fires both
    /// callbacks. When every slot is filled, the empty slot added after them ends the count.
    /// </summary>
    public void CheckForReady(Action callback)
    {
        numbersPlayerReady++;
        allReadyReadyCallback += callback;
        var filledSlots = 0;
        foreach (var slot in lobbySlots.Concat(new NetworkLobbyPlayer[1]))
        {
            if (slot)
            {
                filledSlots++;
            }
            else
            {
                // An empty slot whose count doesn't match is passed over and counting goes on.
                // With slots A, empty, B, one report already fires at the gap after A.
                if (numbersPlayerReady == filledSlots)
                {
                    allReadyReadyCallback();
                    numbersPlayerReady = 0;
                    allReadyReadyCallback = null;
                    break;
                }
            }
        }
    }
    void OnMessage_NamePlayer(string _name)
    {
        EventHandler.Instance.ConnectedToHost.Send(_name);
        network.isConnected = false;
    }
    void OnMessage_NextLevel()
    {
        isClickReplayToStartGame = false;
        LoadScene.nameLevel++;
        // Wraps past the category's last level back to its first. With Id 11 and NumberLevel 10,
        // level 21 exceeds 20 and becomes 11.
        if (LoadScene.nameLevel > CategoryMangerment.CurrentCategory.NumberLevel + CategoryMangerment.CurrentCategory.Id - 1)
        {
            LoadScene.nameLevel = CategoryMangerment.CurrentCategory.Id;
        }
        // Raises the stored unlock mark for this category. The level is converted to its 1-based
        // position in the category (level 12 in category 11 gives 2), and one is subtracted from
        // the calculated page.
        if (LoadScene.nameLevel > PlayerPrefs.GetInt("LevelMaxUnlockCategory" + CategoryMangerment.CurrentCategory.Id))
        {
            PlayerPrefs.SetInt("LevelMaxUnlockCategory" + CategoryMangerment.CurrentCategory.Id, LoadScene.nameLevel);
            CategoryMangerment.CurrentCategory.CurrentPage = CaculatorPage.CaculatorPageFromLevelNumber(LoadScene.nameLevel + 1 - CategoryMangerment.CurrentCategory.Id) - 1;
        }
        ServerChangeScene("Level");

    }
    void OnMessage_BackToMenu()
    {
        // StopHost moves to offlineScene, so HomeScreen is set before the host stops. Only the
        // PlayerController components are removed, not their objects, and the null check skips
        // destroyed transforms.
        offlineScene = "HomeScreen";
        network.isConnected = false;
        if (network._UpdClinet != null)
        {
            network._UpdClinet.Close();
        }
        players.ForEach(a => { if (a) { Destroy(a.GetComponent<PlayerController>()); } });
        players = new List<Transform>();
        StopHost();
    }
    void StartFind()
    {
        // Runs as the ReceiveIpAddress callback: start hosting, send the address, then notify
        // StartHost listeners.
        this.StartHost();
        network.SendIpAddress();
        EventHandler.Instance.StartHost.Send();
    }
    void OnMessage_StartMultiPlayerMode()
    {
        network = new NetworkAddress();
        network.ReceiveIpAddress(StartFind);
    }
    void OnMessage_StartSinglePlayerMode()
    {
        this.StartHost();
    }
    void OnMessage_IpAddressHost(string value)
    {
        // Must be set before StartClient, which reads networkAddress.
        networkAddress = value;
        StartClient();
        EventHandler.Instance.ClientConnectedServer.Send("You are connected \n Waitting host for select missions!");
    }
    void OnMessage_StartGame()
    {
        // Tells each occupied slot's lobby player to show loading via RPC. StartGame runs once the
        // loading popup closes.
        Array.ForEach(lobbySlots, a =>
        {
            if (a)
            {
                a.GetComponent<MultiNetworkLobbyPlayer>().CallRpcLoading();
            }
        });
        LoadingScene.instance.ClosePopUp(StartGame);
    }
    void OnMessage_ReplayGame()
    {
        // Unpauses and drops pending ready callbacks before returning to the lobby.
        Time.timeScale = 1;
        numbersPlayerReady = 0;
        allReadyReadyCallback = null;
        var waitingHomeScreen = true;
        var currentLoading = LoadingScene.instance;
        OnMessage_BackToSelectLevel();
        // Watches the network scene name until it becomes HomeScreen, then checks every frame for
        // a LoadingScene.instance different from the one captured before. Only then does it
        // restart the game. Each flag ends its TakeWhile stream at that stream's next emission.
        NetworkManager.networkSceneName.ObserveEveryValueChanged(x => x).TakeWhile((x, y) =>
            {
                return waitingHomeScreen;
            }).Subscribe(a =>
                {
                    if (a == "HomeScreen")
                    {
                        var waittingOfflineScene = true;
                        Observable.EveryUpdate().TakeWhile(z => waittingOfflineScene).Subscribe(l =>
                            {
                                if (LoadingScene.instance != currentLoading)
                                {
                                    OnMessage_StartGame();
                                    waittingOfflineScene = false;
                                }
                            });
                        waitingHomeScreen = false;
                    }
                });

    }
    void StartGame()
    {
        // Clears the enemy count and respawns every recorded player before handing over to the
        // lobby's players-ready step.
        GameData.Instate.NumbersEnemy = 0;
        if (players.Count > 0)
        {
            for (int i = 0; i < players.Count; i++)
            {
                players[i].GetComponent<PlayerController>().RespawnPlayer();
            }
        }
        OnLobbyServerPlayersReady();
    }
    void OnMessage_BackToSelectLevel()
    {
        // Network-destroys the game players, empties the list and marks all clients not ready
        // before returning the server to the lobby.
        players.ForEach(a =>
        {
            if (a)
            {
                NetworkServer.Destroy(a.gameObject);
            }
        });
        offlineScene = "HomeScreen";
        players = new List<Transform>();
        NetworkServer.SetAllClientsNotReady();
        ServerReturnToLobby();
    }
    #endregion

    #region Overide Network Function Of class Network Maneager
    public override bool OnLobbyServerSceneLoadedForPlayer(GameObject lobbyPlayer, GameObject gamePlayer)
    {
        // Places the game player at its lobby slot's entry in pos before the base setup runs.
        players.Add(gamePlayer.transform);
        gamePlayer.transform.position = pos[lobbyPlayer.GetComponent<NetworkLobbyPlayer>().slot];
        return base.OnLobbyServerSceneLoadedForPlayer(lobbyPlayer, gamePlayer);
    }
    public override void OnLobbyClientSceneChanged(NetworkConnection conn)
    {
        base.OnLobbyClientSceneChanged(conn);
        conn.playerControllers.ForEach(a =>
        {
            // Local player objects that aren't running as server get the second tank sprite, so
            // the host keeps the default one.
            if (!a.unetView.isServer)
            {
                a.gameObject.GetComponent<tk2dSprite>().SetSprite("lv 1_play tank 2_1");
            }
        });

    }
    public override void OnClientSceneChanged(NetworkConnection conn)
    {
        base.OnClientSceneChanged(conn);
        // Clears offlineScene after every client scene change, so the HomeScreen value set by the
        // back paths lasts only until the next scene arrives.
        offlineScene = null;
    }

    #endregion
    public override void OnLobbyClientDisconnect(NetworkConnection conn)
    {
        base.OnLobbyClientDisconnect(conn);
        // Skipped once the server disconnect handler has set isServer.
        if (!isServer)
        {
            Time.timeScale = 0;
            CreatePopup(conn, "Disconnected \nPlease rematch the game");
        }
    }
    public override void OnLobbyServerDisconnect(NetworkConnection conn)
    {
        base.OnLobbyServerDisconnect(conn);
        isServer = true;
        Time.timeScale = 0;
        CreatePopup(conn, "Disconnected \nPlease rematch the game");

    }
    void CreatePopup(NetworkConnection conn, string notify)
    {
        var ui = new DisconnectUI();
        // Needs a scene object named CanvasLoading; the popup root is centred under it.
        Transform loading = GameObject.Find("CanvasLoading").transform;
        ui.gameobject.transform.parent = loading;
        ui.gameobject.transform.localPosition = Vector3.zero;
        ui.background.sprite = bg;
        ui.background.rectTransform.sizeDelta = new Vector2(2000, 1000);
        ui.popup.image.sprite = bgPopup;
        ui.popup.image.rectTransform.sizeDelta = new Vector2(400, 250);
        ui.text.text.font = font;
        ui.text.text.fontSize = 75;
        ui.text.text.rectTransform.sizeDelta = new Vector2(1150, 300);
        // The 1150 by 300 text box scaled by 0.3 covers about 345 by 90, inside the 400 by 250
        // popup.
        ui.text.text.transform.localScale = new Vector3(0.3f, 0.3f, 0f);
        ui.text.text.rectTransform.localPosition = new Vector3(0, 30, 0);
        ui.text.text.text = notify;
        ui.text.text.alignment = TextAnchor.MiddleCenter;
        ui.button.image.sprite = bgButton;
        ui.button.image.rectTransform.sizeDelta = new Vector2(200, 70);
        ui.button.image.rectTransform.localPosition = new Vector3(0, -50, 0);
        ui.button.text.text.text = "Close";
        ui.button.text.text.font = font;
        ui.button.text.text.fontSize = 30;
        ui.button.text.text.rectTransform.sizeDelta = new Vector2(200, 50);
        // Resets the loading flags, runs the menu teardown and client disconnect handling, and
        // restores time. A pure client also loads HomeScreen itself, and isServer is cleared last
        // for the next disconnect.
        ui.button.button.onClick.AddListener(() =>
        {
            Infor.isOpenLoadingPopup = false;
            Infor.isOpenLoadingDefaul = true;
            OnMessage_BackToMenu();
            OnClientDisconnect(conn);
            Time.timeScale = 1;
            if (!isServer)
            {
                SceneManager.LoadScene("HomeScreen");
            }
            isServer = false;
        });
    }


}
namespace UIDisconnect
{
    /// <summary>
    /// Root object with a full-screen Image background and three children: the popup image, the
    /// text and the button, each on its own new GameObject.
    /// </summary>
    public class DisconnectUI : CreateGameObject
    {
        private UnityEngine.UI.Image _background;
        private UIDisconnect.Image _popup;
        private Text _text;
        private Button _button;
        public DisconnectUI()
        {
            _background = _gameobject.AddComponent<UnityEngine.UI.Image>();
            _popup = new UIDisconnect.Image();
            _popup.gameobject.transform.parent = _gameobject.transform;
            _text = new Text();
            _text.gameobject.transform.parent = _gameobject.transform;
            _button = new Button();
            _button.gameobject.transform.parent = _gameobject.transform;
        }
        public UnityEngine.UI.Image background { get { return _background; } }
        public Image popup { get { return _popup; } }
        public Text text { get { return _text; } }
        public Button button { get { return _button; } }
        public GameObject gameobject { get { return _gameobject; } }
    }
    /// <summary>
    /// An Image and a Button on one object, with a centred Text child.
    /// </summary>
    public class Button : CreateGameObject
    {
        private UnityEngine.UI.Button _button;
        private UnityEngine.UI.Image _image;
        private Text _text;
        public Button()
        {
            _image = _gameobject.AddComponent<UnityEngine.UI.Image>();
            _button = _gameobject.AddComponent<UnityEngine.UI.Button>();
            _text = new Text();
            _text.gameobject.transform.parent = _gameobject.transform;
            _text.text.alignment = TextAnchor.MiddleCenter;
        }
        public Text text { get { return _text; } }
        public UnityEngine.UI.Image image { get { return _image; } }
        public GameObject gameobject { get { return _gameobject; } }
        public UnityEngine.UI.Button button { get { return _button; } }
    }
    public class Image : CreateGameObject
    {
        private UnityEngine.UI.Image _image;

        public Image()
        {
            _image = _gameobject.AddComponent<UnityEngine.UI.Image>();
        }
        public GameObject gameobject { get { return _gameobject; } }
        public UnityEngine.UI.Image image { get { return _image; } }
    }
    public class Text : CreateGameObject
    {
        private UnityEngine.UI.Text _text;
        public Text()
        {
            _text = _gameobject.AddComponent<UnityEngine.UI.Text>();
        }
        public GameObject gameobject { get { return _gameobject; } }
        public UnityEngine.UI.Text text { get { return _text; } }
    }
    /// <summary>
    /// Each wrapper constructor creates a new GameObject. Adding a UI component to it gives it the
    /// RectTransform that CreatePopup's sizing uses.
    /// </summary>
    public class CreateGameObject
    {
        protected GameObject _gameobject;
        protected CreateGameObject()
        {
            _gameobject = new GameObject("GameObject");
        }
    }
}
