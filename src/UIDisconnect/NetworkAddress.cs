using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UniRx;

/// <summary>
/// Finds a host on the LAN. A game first listens a short while for a host's UDP advertisement; one
/// that hears none becomes the host and advertises itself once a second while isConnected.
/// </summary>
public class NetworkAddress
{
    /// <summary>
    /// Where a host advertises: the LAN broadcast on a device, this machine in every run here
    /// (setting NETWORK_BROADCAST_ADDRESS).
    /// </summary>
    public static readonly string BroadcastAddress = Environment.GetEnvironmentVariable("NETWORK_BROADCAST_ADDRESS") ?? "127.0.0.1";
    public const int Port = 47777;
    private const int ListenMilliseconds = 2000;

    public bool isConnected;
    public UdpClient _UpdClinet;

    /// <summary>
    /// A host that is heard goes out through EventHandler.IpAddressHost; when none is, callback runs.
    /// Either happens on the frame loop's thread.
    /// </summary>
    public void ReceiveIpAddress(Action callback)
    {
        UdpClient listener = new UdpClient(Port);
        _UpdClinet = listener;
        Task.Run(async () =>
        {
            string host = null;
            Task<UdpReceiveResult> receive = listener.ReceiveAsync();
            if (await Task.WhenAny(receive, Task.Delay(ListenMilliseconds)) == receive)
            {
                if (receive.Status != TaskStatus.RanToCompletion)
                {
                    // The listener was closed (BackToMenu): the search is given up, so nothing hosts.
                    return;
                }
                host = receive.Result.RemoteEndPoint.Address.ToString();
            }
            listener.Close();
            Observable.Timer(TimeSpan.Zero).Subscribe(_ =>
            {
                if (host != null)
                {
                    EventHandler.Instance.IpAddressHost.Send(host);
                }
                else
                {
                    callback();
                }
            });
        });
    }

    /// <summary>
    /// The listener takes the sender's address as the host's.
    /// </summary>
    public void SendIpAddress()
    {
        isConnected = true;
        UdpClient sender = new UdpClient();
        sender.EnableBroadcast = true;
        _UpdClinet = sender;
        byte[] advert = Encoding.UTF8.GetBytes("host");
        Observable.Interval(TimeSpan.FromSeconds(1)).TakeWhile(_ => isConnected).Subscribe(_ =>
        {
            sender.Send(advert, advert.Length, BroadcastAddress, Port);
        });
    }
}
