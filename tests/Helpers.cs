using System.Collections.Concurrent;
using InterShareSdk;

namespace InterShareSdk.Tests;

/// <summary>
/// The caller's side of the library in the tests: delegates that record what they were told, and a
/// Bluetooth host whose L2CAP connections are in-memory streams.
/// </summary>
static class Helpers {
    public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);
    public const uint StandInProtocolVersion = 2;

    public static Device NewDevice(string name, uint? protocolVersion = StandInProtocolVersion) =>
        new Device(Guid.NewGuid().ToString(), name, 1, protocolVersion);

    public static uint FreePort() {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        var port = (uint)((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nearby-" + Guid.NewGuid())).FullName;

    /// <summary>
    /// A server on 127.0.0.1 (by default on a free port), started, and a discovery on the caller's side that
    /// has read its advertisement.
    /// </summary>
    public static async Task<InternalNearbyServer> StartServer(string name, NearbyConnectionDelegate? requests, string? storage = null, uint port = 0) {
        var server = new InternalNearbyServer(NewDevice(name), storage ?? NewFolder(), requests);
        server.SetTcpDetails(new TcpConnectionInfo("127.0.0.1", port));
        await server.Start();
        return server;
    }

    public static async Task<Device> Discover(InternalNearbyServer server, string? bleUuid = null) {
        var discovery = new InternalDiscovery(null);
        discovery.ParseDiscoveryMessage(await server.GetAdvertisementData(), bleUuid);
        return discovery.GetDevices().Single(device => device.name == server.GetDeviceName());
    }
}

class Recorder<T> {
    public readonly List<T> Seen = new List<T>();

    public void Add(T item) {
        lock (Seen) {
            Seen.Add(item);
        }
    }

    public T Last() {
        lock (Seen) {
            return Seen.Last();
        }
    }
}

class SendProgress: Recorder<SendProgressState>, SendProgressDelegate {
    public void ProgressChanged(SendProgressState progress) => Add(progress);
}

class ShareProgress: Recorder<ShareProgressState>, ShareProgressDelegate {
    public void ProgressChanged(ShareProgressState progress) => Add(progress);
}

class ReceiveProgress: Recorder<ReceiveProgressState>, ReceiveProgressDelegate {
    public Action<ReceiveProgressState>? OnChange;

    public void ProgressChanged(ReceiveProgressState progress) {
        Add(progress);
        OnChange?.Invoke(progress);
    }
}

class DeviceList: Recorder<string>, DeviceListUpdateDelegate {
    public void DeviceAdded(Device value) => Add("added " + value.name);
    public void DeviceRemoved(string deviceId) => Add("removed " + deviceId);
}

class Bluetooth: Recorder<string>, BleServerImplementationDelegate, BleDiscoveryImplementationDelegate {
    public void StartServer() => Add("StartServer");
    public void StopServer() => Add("StopServer");
    public void StartScanning() => Add("StartScanning");
    public void StopScanning() => Add("StopScanning");
}

/// <summary>
/// Hands each connection request to the test; Answer, where set, answers it on arrival.
/// </summary>
class Requests: NearbyConnectionDelegate {
    readonly BlockingCollection<ConnectionRequest> arrived = new BlockingCollection<ConnectionRequest>();

    public void ReceivedConnectionRequest(ConnectionRequest request) => arrived.Add(request);

    public ConnectionRequest Next() {
        Assert.True(arrived.TryTake(out var request, Helpers.Timeout), "no connection request arrived");
        return request!;
    }
}

/// <summary>
/// One end of an in-memory stream: what it writes, the other end reads. Disconnect ends both.
/// </summary>
class StreamEnd: NativeStreamDelegate {
    readonly BlockingCollection<byte[]> incoming = new BlockingCollection<byte[]>();
    byte[] pending = Array.Empty<byte>();
    public StreamEnd? Other;

    public static (StreamEnd, StreamEnd) Pair() {
        var a = new StreamEnd();
        var b = new StreamEnd { Other = a };
        a.Other = b;
        return (a, b);
    }

    public byte[] Read(ulong bufferLength) {
        if (pending.Length == 0 && !incoming.TryTake(out pending!, Helpers.Timeout)) {
            return Array.Empty<byte>();
        }
        var count = (int)Math.Min(bufferLength, (ulong)pending.Length);
        var result = pending[..count];
        pending = pending[count..];
        return result;
    }

    public ulong Write(byte[] data) {
        Other!.incoming.Add(data);
        return (ulong)data.Length;
    }

    public void Flush() {}

    public void Disconnect() {
        incoming.CompleteAdding();
        Other!.incoming.CompleteAdding();
    }
}

/// <summary>
/// The sender's Bluetooth host: an L2CAP connection joins two in-memory stream ends, one to the
/// receiving server and one back to the library as the connection that it asked for.
/// </summary>
class L2CapHost: L2CapDelegate {
    readonly InternalNearbyServer receiver;
    public readonly Recorder<string> Opened = new Recorder<string>();

    public L2CapHost(InternalNearbyServer receiver) {
        this.receiver = receiver;
    }

    public void OpenL2capConnection(string connectionId, string peripheralUuid, uint psm) {
        Opened.Add($"{peripheralUuid} {psm}");
        var (senderEnd, receiverEnd) = StreamEnd.Pair();
        receiver.HandleIncomingConnection(receiverEnd);
        InterShareSdkMethods.HandleIncomingL2capConnection(connectionId, senderEnd).Wait();
    }
}

class NoBluetooth: L2CapDelegate {
    public void OpenL2capConnection(string connectionId, string peripheralUuid, uint psm) => throw new IOException("no Bluetooth adapter");
}
