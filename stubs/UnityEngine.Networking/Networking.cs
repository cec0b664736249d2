// Stand-in for Unity's old networking, UNet (UnityEngine.Networking), part of the engine and not
// rebuilt. This process is the host: the server and its own client. Commands and RPCs are
// written by the scripts' Call* methods into a NetworkWriter, read back here and handed to the
// invoker registered for that hash, on the object of that netId. The lobby makes the host's
// player in slot 0 and, in the play scene, each slot's game player. StartClient only keeps the
// address: the transport to another process is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerCallbackAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    public struct NetworkInstanceId
    {
        public uint Value { get; internal set; }
    }

    public class NetworkIdentity : MonoBehaviour
    {
        static uint next = 1;
        internal static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        uint id;

        /// <summary>Given on spawn, or on first use for an object that the scene holds.</summary>
        public NetworkInstanceId netId
        {
            get
            {
                if (id == 0)
                {
                    id = next++;
                    spawned[id] = this;
                }
                return new NetworkInstanceId { Value = id };
            }
        }

        /// <summary>
        /// True for every object while the server runs, unlike UNet, where only objects the server
        /// has spawned report it.
        /// </summary>
        public bool isServer { get { return NetworkServer.active; } }
        public bool isLocalPlayer { get; internal set; }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        static readonly Dictionary<int, KeyValuePair<Type, CmdDelegate>> invokers = new Dictionary<int, KeyValuePair<Type, CmdDelegate>>();

        protected uint syncVarDirtyBits;

        public bool isServer { get { return NetworkServer.active; } }
        public bool isLocalPlayer { get { NetworkIdentity identity = GetComponent<NetworkIdentity>(); return identity != null && identity.isLocalPlayer; } }

        protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func) { invokers[cmdHash] = new KeyValuePair<Type, CmdDelegate>(invokeClass, func); }
        protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func) { invokers[cmdHash] = new KeyValuePair<Type, CmdDelegate>(invokeClass, func); }

        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            if (Equals(value, fieldValue)) return;
            fieldValue = value;
            syncVarDirtyBits |= dirtyBit;
        }

        /// <summary>
        /// channelId and the name are ignored, and the call runs at once in this process, while
        /// UNet sends the message over the connection on that channel.
        /// </summary>
        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName) { Deliver(writer); }
        protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName) { Deliver(writer); }

        static void Deliver(NetworkWriter writer)
        {
            NetworkReader reader = new NetworkReader(writer.ToArray());
            reader.ReadInt16();
            reader.ReadInt16();
            int hash = (int)reader.ReadPackedUInt32();
            uint id = reader.ReadPackedUInt32();
            if (!NetworkIdentity.spawned.TryGetValue(id, out NetworkIdentity target) || !target) return;
            KeyValuePair<Type, CmdDelegate> invoker = invokers[hash];
            invoker.Value((NetworkBehaviour)target.GetComponent(invoker.Key), reader);
        }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }

    public class NetworkCRC
    {
        /// <summary>
        /// Empty here, while UNet records the behaviour's name and channel for its script CRC
        /// check.
        /// </summary>
        public static void RegisterBehaviour(string name, int channel) { }
    }

    /// <summary>The stand-in's own byte format: little-endian numbers, 7-bit packed integers, length-prefixed UTF-8.</summary>
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter() { writer = new BinaryWriter(stream); }

        public void Write(short value) { writer.Write(value); }
        public void Write(float value) { writer.Write(value); }
        public void Write(string value) { writer.Write(value ?? string.Empty); }
        public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }

        public void WritePackedUInt32(uint value)
        {
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                writer.Write((byte)(value != 0 ? b | 0x80 : b));
            }
            while (value != 0);
        }

        internal byte[] ToArray() { writer.Flush(); return stream.ToArray(); }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        internal NetworkReader(byte[] data) { reader = new BinaryReader(new MemoryStream(data)); }

        internal short ReadInt16() { return reader.ReadInt16(); }
        public float ReadSingle() { return reader.ReadSingle(); }
        public string ReadString() { return reader.ReadString(); }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = reader.ReadByte();
                value |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0) return value;
            }
        }
    }

    public class NetworkServer
    {
        static NetworkServer()
        {
            Engine.reset += () =>
            {
                NetworkIdentity.spawned.Clear();
                active = false;
                NetworkClient.active = false;
                NetworkManager.networkSceneName = string.Empty;
            };
        }

        public static bool active { get; internal set; }

        public static void Spawn(GameObject obj)
        {
            // Only assigns the netId, unlike UNet, whose Spawn also starts the object on the
            // server and sends it to the clients.
            NetworkInstanceId id = obj.GetComponent<NetworkIdentity>().netId;
        }

        /// <summary>
        /// Only destroys the object here, while UNet also tells the clients to destroy it.
        /// </summary>
        public static void Destroy(GameObject obj) { Object.Destroy(obj); }

        /// <summary>
        /// Empty here, while UNet marks every client connection as not ready.
        /// </summary>
        public static void SetAllClientsNotReady() { }
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    public class PlayerController
    {
        public NetworkIdentity unetView;
        public GameObject gameObject;
    }

    public class NetworkConnection
    {
        public List<PlayerController> playerControllers = new List<PlayerController>();
    }

    public class NetworkManager : MonoBehaviour
    {
        internal readonly NetworkConnection connection = new NetworkConnection();

        public string networkAddress { get; set; } = "localhost";
        public string offlineScene { get; set; } = string.Empty;
        public static string networkSceneName { get; internal set; } = string.Empty;

        private void Awake() { DontDestroyOnLoad(gameObject); }

        public void StartHost()
        {
            NetworkServer.active = true;
            NetworkClient.active = true;
            HostStarted();
        }

        internal virtual void HostStarted() { }

        public void StartClient() { NetworkClient.active = true; }

        /// <summary>Stops both sides, destroys what was spawned and goes to the offline scene.</summary>
        public void StopHost()
        {
            NetworkServer.active = false;
            NetworkClient.active = false;
            foreach (NetworkIdentity identity in NetworkIdentity.spawned.Values.ToArray())
            {
                if (identity) Destroy(identity.gameObject);
            }
            NetworkIdentity.spawned.Clear();
            connection.playerControllers.Clear();
            networkSceneName = string.Empty;
            if (!string.IsNullOrEmpty(offlineScene)) SceneManager.LoadScene(offlineScene);
        }

        public void ServerChangeScene(string newSceneName)
        {
            networkSceneName = newSceneName;
            SceneManager.LoadScene(newSceneName, LoadSceneMode.Single, () =>
            {
                if (!this || !NetworkServer.active) return;
                ServerSceneLoaded(newSceneName);
                if (NetworkClient.active) OnClientSceneChanged(connection);
            });
        }

        internal virtual void ServerSceneLoaded(string sceneName) { }

        public virtual void OnClientSceneChanged(NetworkConnection conn) { }

        public virtual void OnClientDisconnect(NetworkConnection conn) { NetworkClient.active = false; }
    }

    public class NetworkLobbyPlayer : NetworkBehaviour
    {
        public byte slot { get; internal set; }
    }

    public class NetworkLobbyManager : NetworkManager
    {
        public int maxPlayers = 4;
        public NetworkLobbyPlayer lobbyPlayerPrefab;
        public GameObject gamePlayerPrefab;
        public string lobbyScene = string.Empty;
        public string playScene = string.Empty;
        public NetworkLobbyPlayer[] lobbySlots = new NetworkLobbyPlayer[4];

        /// <summary>The host's own client joins at once and gets slot 0.</summary>
        internal override void HostStarted()
        {
            lobbySlots = new NetworkLobbyPlayer[maxPlayers];
            NetworkLobbyPlayer player = Instantiate(lobbyPlayerPrefab);
            DontDestroyOnLoad(player.gameObject);
            player.GetComponent<NetworkIdentity>().isLocalPlayer = true;
            NetworkServer.Spawn(player.gameObject);
            lobbySlots[0] = player;
            SetControllers(player.gameObject);
        }

        void SetControllers(params GameObject[] players)
        {
            connection.playerControllers = players.Select(p => new PlayerController { gameObject = p, unetView = p.GetComponent<NetworkIdentity>() }).ToList();
        }

        /// <summary>In the play scene each filled slot gets its game player; elsewhere the lobby players stand.</summary>
        internal override void ServerSceneLoaded(string sceneName)
        {
            NetworkLobbyPlayer[] filled = lobbySlots.Where(s => s).ToArray();
            if (sceneName != playScene)
            {
                SetControllers(filled.Select(s => s.gameObject).ToArray());
                return;
            }
            var games = new List<GameObject>();
            foreach (NetworkLobbyPlayer slot in filled)
            {
                GameObject game = Instantiate(gamePlayerPrefab);
                game.GetComponent<NetworkIdentity>().isLocalPlayer = slot.isLocalPlayer;
                NetworkServer.Spawn(game);
                games.Add(game);
                // The result is ignored, unlike UNet, where a false return keeps the game player
                // from replacing the lobby player on the connection.
                OnLobbyServerSceneLoadedForPlayer(slot.gameObject, game);
            }
            SetControllers(games.ToArray());
        }

        public void ServerReturnToLobby()
        {
            if (NetworkServer.active) ServerChangeScene(lobbyScene);
        }

        public virtual void OnLobbyServerPlayersReady() { ServerChangeScene(playScene); }

        public virtual bool OnLobbyServerSceneLoadedForPlayer(GameObject lobbyPlayer, GameObject gamePlayer) { return true; }

        public override void OnClientSceneChanged(NetworkConnection conn) { OnLobbyClientSceneChanged(conn); }

        public virtual void OnLobbyClientSceneChanged(NetworkConnection conn) { }

        public virtual void OnLobbyClientConnect(NetworkConnection conn) { }

        public virtual void OnLobbyClientDisconnect(NetworkConnection conn) { }

        public virtual void OnLobbyServerDisconnect(NetworkConnection conn) { }
    }
}
