/// <summary>
/// The hub that CommandSend listens to: each message becomes a command to the server.
/// </summary>
public class NetworkEventHandler : garlavio_EventHandler
{
    public garlavio_Message Bomb;
    public garlavio_Message<int> PlayerHealth;
}
