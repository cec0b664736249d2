using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// A player's lobby slot. When the host starts a mission, RpcLoading shows the loading screen on
/// every client; a client's own slot tells the host its name, which the lobby gets through
/// EventHandler.NamePlayer.
/// </summary>
public class MultiNetworkLobbyPlayer : NetworkLobbyPlayer
{
	private static int kCmdCmdNamePlayer;

	private static int kRpcRpcLoading;

	private void Start()
	{
		if (isLocalPlayer && !isServer)
		{
			CallCmdNamePlayer(GameData.Instate.NamePlayer);
		}
	}

	[Command]
	private void CmdNamePlayer(string value)
	{
		EventHandler.Instance.NamePlayer.Send(value);
	}

	[ClientRpc]
	private void RpcLoading()
	{
		LoadingScene.instance.ClosePopUp(null);
	}

	private void UNetVersion()
	{
	}

	protected static void InvokeCmdCmdNamePlayer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdNamePlayer called on client.");
		}
		else
		{
			((MultiNetworkLobbyPlayer)obj).CmdNamePlayer(reader.ReadString());
		}
	}

	public void CallCmdNamePlayer(string value)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdNamePlayer called on server.");
		}
		else if (isServer)
		{
			CmdNamePlayer(value);
		}
		else
		{
			NetworkWriter networkWriter = new NetworkWriter();
			networkWriter.Write((short)0);
			networkWriter.Write((short)5);
			networkWriter.WritePackedUInt32((uint)kCmdCmdNamePlayer);
			networkWriter.Write(GetComponent<NetworkIdentity>().netId);
			networkWriter.Write(value);
			SendCommandInternal(networkWriter, 0, "CmdNamePlayer");
		}
	}

	protected static void InvokeRpcRpcLoading(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcLoading called on server.");
		}
		else
		{
			((MultiNetworkLobbyPlayer)obj).RpcLoading();
		}
	}

	public void CallRpcLoading()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcLoading called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcLoading);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcLoading");
	}

	static MultiNetworkLobbyPlayer()
	{
		kCmdCmdNamePlayer = 1427530614;
		NetworkBehaviour.RegisterCommandDelegate(typeof(MultiNetworkLobbyPlayer), kCmdCmdNamePlayer, InvokeCmdCmdNamePlayer);
		kRpcRpcLoading = -1539063296;
		NetworkBehaviour.RegisterRpcDelegate(typeof(MultiNetworkLobbyPlayer), kRpcRpcLoading, InvokeRpcRpcLoading);
		NetworkCRC.RegisterBehaviour("MultiNetworkLobbyPlayer", 0);
	}
}
