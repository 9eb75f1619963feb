/*
 * Covers how devices are found. InternalDiscovery keeps a device list keyed by id. Devices reach
 * it either directly or by parsing the advertisement bytes a started InternalNearbyServer
 * produces. The optional DeviceList delegate records every change as "added <name>" or "removed
 * <id>". Recording Bluetooth implementations show the order of start and stop calls, which come
 * from both the server and the discovery. Two servers set to the same fixed port show how a failed
 * TCP listen is reported.
 */
using System.Net;
using InterShareSdk;

namespace InterShareSdk.Tests;

public class DiscoveryTests {
    [Fact]
    public void DeviceListTellsItsDelegate() {
        var seen = new DeviceList();
        var discovery = new InternalDiscovery(seen);
        var a = Helpers.NewDevice("a");
        var b = Helpers.NewDevice("b");
        discovery.AddDiscoveredDevice(a);
        discovery.AddDiscoveredDevice(b);
        // A device whose id is already listed replaces the old entry in place rather than being
        // added twice. The delegate is still told, so it sees "added a2".
        discovery.AddDiscoveredDevice(a with { name = "a2" });
        // Removing an id that was never added does nothing and sends the delegate no "removed"
        // entry.
        discovery.RemoveDiscoveredDevice("unknown");
        discovery.RemoveDiscoveredDevice(b.id);
        Assert.Equal(new[] { a with { name = "a2" } }, discovery.GetDevices());
        Assert.Equal(new[] { "added a", "added b", "added a2", "removed " + b.id }, seen.Seen);
    }

    [Fact]
    public async Task DiscoveryReadsServersAdvertisements() {
        var seen = new DeviceList();
        var discovery = new InternalDiscovery(seen);
        foreach (var name in new[] { "first", "second" }) {
            // Each server is started, read and stopped before the next one, and its device stays
            // in the list after the server stops. The devices keep the order in which they were
            // parsed.
            var server = new InternalNearbyServer(Helpers.NewDevice(name), Helpers.NewFolder(), null);
            server.SetTcpDetails(new TcpConnectionInfo("127.0.0.1", 0));
            server.SetBluetoothLeDetails(new BluetoothLeConnectionInfo(Guid.NewGuid().ToString(), 129));
            await server.Start();
            discovery.ParseDiscoveryMessage(await server.GetAdvertisementData(), null);
            await server.Stop();
        }
        var devices = discovery.GetDevices();
        Assert.Equal(new[] { "first", "second" }, devices.Select(device => device.name));
        // The advertised protocol version is the one IsCompatible treats as Compatible.
        Assert.All(devices, device => Assert.Equal(Helpers.StandInProtocolVersion, device.protocolVersion));
        Assert.Equal(new[] { "added first", "added second" }, seen.Seen);
    }

    [Fact]
    public void WhatIsNoAdvertisementChangesNothing() {
        var discovery = new InternalDiscovery(null);
        // Neither empty bytes nor a malformed message throws, and neither adds a device, with or
        // without a uuid.
        discovery.ParseDiscoveryMessage(Array.Empty<byte>(), null);
        discovery.ParseDiscoveryMessage(new byte[] { (byte)'N', (byte)'S', (byte)'A', (byte)'D', 0, 0, 0, 9, 1 }, "uuid");
        Assert.Empty(discovery.GetDevices());
    }

    [Fact]
    public async Task StartAndStopReachTheBluetoothDelegates() {
        var bluetooth = new Bluetooth();
        var server = new InternalNearbyServer(Helpers.NewDevice("server"), Helpers.NewFolder(), null);
        server.AddBluetoothImplementation(bluetooth);
        await server.Start();
        // A Bluetooth implementation with no TCP details is enough for a non-empty advertisement.
        // After Stop the advertisement is empty again.
        Assert.NotEmpty(await server.GetAdvertisementData());
        await server.RestartServer();
        await server.Stop();
        Assert.Empty(await server.GetAdvertisementData());
        // RestartServer is recorded as a stop followed by a start, which is why the sequence has
        // four entries.
        Assert.Equal(new[] { "StartServer", "StopServer", "StartServer", "StopServer" }, bluetooth.Seen);

        var discovery = new InternalDiscovery(null);
        discovery.AddBleImplementation(bluetooth);
        discovery.Start();
        discovery.Stop();
        // The same recorder serves both the server and the discovery, so the first four entries
        // are skipped.
        Assert.Equal(new[] { "StartScanning", "StopScanning" }, bluetooth.Seen.Skip(4));
    }

    [Fact]
    public void ServerKeepsItsDevice() {
        var server = new InternalNearbyServer(Helpers.NewDevice("before"), Helpers.NewFolder(), null);
        // ChangeDevice works on a server that was never started.
        server.ChangeDevice(Helpers.NewDevice("after"));
        Assert.Equal("after", server.GetDeviceName());
        // GetCurrentIp returns an IPv4 address as text.
        Assert.True(IPAddress.TryParse(server.GetCurrentIp(), out var ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
    }

    [Fact]
    public async Task ListeningOnATakenPortFails() {
        // Both servers get the same fixed port. The second Start fails with
        // UnableToStartTcpServer, and its message says the port is in use. The first server is
        // stopped afterwards to free the port.
        var port = Helpers.FreePort();
        var servers = new[] { "first", "second" }.Select(name => new InternalNearbyServer(Helpers.NewDevice(name), Helpers.NewFolder(), null)).ToArray();
        foreach (var server in servers) {
            server.SetTcpDetails(new TcpConnectionInfo("127.0.0.1", port));
        }
        await servers[0].Start();
        var error = await Assert.ThrowsAsync<TransmissionSetupException.UnableToStartTcpServer>(() => servers[1].Start());
        Assert.Contains("in use", error.error);
        await servers[0].Stop();
    }
}
