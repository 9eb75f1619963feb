/*
 * Runs whole transfers between two servers. The sender shares text or files and calls SendTo on
 * the device that Helpers.Discover returns. The receiver's request is then accepted, declined or
 * cancelled. Recording delegates capture the share, send and receive progress states, so the exact
 * order of states is checked along with the saved bytes. Other cases cover failures before any
 * connection, BLE transfers through L2CapHost, and a stream that never sends a valid request.
 */
using InterShareSdk;

namespace InterShareSdk.Tests;

public class SharingTests {
    /// <summary>
    /// File i holds bytes (b * 7 + i) truncated to a byte, so file1 begins 1, 8, 15. The contents
    /// differ from file to file, so a swapped or mixed-up file would be caught.
    /// </summary>
    static string[] WriteFiles(params int[] sizes) {
        var folder = Helpers.NewFolder();
        return sizes.Select((size, i) => {
            var path = Path.Combine(folder, $"file{i}.bin");
            File.WriteAllBytes(path, Enumerable.Range(0, size).Select(b => (byte)(b * 7 + i)).ToArray());
            return path;
        }).ToArray();
    }

    /// <summary>
    /// Received files must keep the sent names and order, sit directly in the storage folder, and
    /// match the sent files byte for byte, pair by pair.
    /// </summary>
    static void AssertReceived(string[] sent, List<string> received, string storage) {
        Assert.Equal(sent.Select(Path.GetFileName), received.Select(Path.GetFileName));
        Assert.All(received, path => Assert.Equal(storage, Path.GetDirectoryName(path)));
        Assert.All(sent.Zip(received), pair => Assert.Equal(File.ReadAllBytes(pair.First), File.ReadAllBytes(pair.Second)));
    }

    [Fact]
    public async Task TextOverTcp() {
        var requests = new Requests();
        var receiver = await Helpers.StartServer("receiver", requests);
        var sender = await Helpers.StartServer("sender", null);
        var progress = new SendProgress();
        var store = await sender.ShareText("https://example.org/page", false);
        // The send task is awaited only after the request has been answered, and Helpers.Timeout
        // bounds that wait.
        var sending = store.SendTo(await Helpers.Discover(receiver), progress);

        var request = requests.Next();
        Assert.Equal("sender", request.GetSender().name);
        Assert.Equal(ConnectionIntentType.Clipboard, request.GetIntentType());
        Assert.Equal("https://example.org/page", request.GetClipboardIntent()!.clipboardContent);
        Assert.Null(request.GetFileTransferIntent());
        // A share whose text is a URL counts as a link. FilesOverTcp shows that a file transfer
        // does not.
        Assert.True(request.IsLink());
        var receiving = new ReceiveProgress();
        request.SetProgressDelegate(receiving);
        // A state reported by hand reaches the delegate. Accept then adds Finished, giving the
        // two-state sequence checked below.
        request.UpdateProgress(new ReceiveProgressState.Extracting());
        Assert.Empty(request.Accept()!);
        await sending.WaitAsync(Helpers.Timeout);

        Assert.Equal(new ReceiveProgressState[] { new ReceiveProgressState.Extracting(), new ReceiveProgressState.Finished() }, receiving.Seen);
        // A text send over TCP reports the WiFi medium and never reports Transferring.
        Assert.Equal(new SendProgressState[] {
            new SendProgressState.Connecting(), new SendProgressState.ConnectionMediumUpdate(ConnectionMedium.WiFi),
            new SendProgressState.Requesting(), new SendProgressState.Finished() }, progress.Seen);
    }

    [Fact]
    public async Task FilesOverTcp() {
        var requests = new Requests();
        var storage = Helpers.NewFolder();
        var receiver = await Helpers.StartServer("receiver", requests, storage);
        var sender = await Helpers.StartServer("sender", null);
        var files = WriteFiles(200_000, 10);
        var sharing = new ShareProgress();
        var store = await sender.ShareFiles(files.ToList(), false, sharing);
        // Compression happens inside ShareFiles, before any send. It reports the fraction of files
        // done: with two files that is 0.5, then 1, then Finished.
        Assert.Equal(new ShareProgressState[] { new ShareProgressState.Compressing(0.5), new ShareProgressState.Compressing(1), new ShareProgressState.Finished() }, sharing.Seen);

        var progress = new SendProgress();
        var sending = store.SendTo(await Helpers.Discover(receiver), progress);
        var request = requests.Next();
        Assert.Equal(ConnectionIntentType.FileTransfer, request.GetIntentType());
        // The intent carries the first file's name, the total size (200_000 + 10 = 200_010) and
        // the file count.
        Assert.Equal(new FileTransferIntent("file0.bin", 200_010, 2), request.GetFileTransferIntent());
        Assert.Null(request.GetClipboardIntent());
        Assert.False(request.IsLink());
        var receiving = new ReceiveProgress();
        request.SetProgressDelegate(receiving);
        AssertReceived(files, request.Accept()!, storage);
        await sending.WaitAsync(Helpers.Timeout);

        Assert.Equal(new ReceiveProgressState.Handshake(), receiving.Seen.First());
        // Receiving begins with Handshake and ends with Receiving(1) just before Finished.
        Assert.Equal(new ReceiveProgressState.Receiving(1), receiving.Seen[^2]);
        Assert.Equal(new ReceiveProgressState.Finished(), receiving.Last());
        Assert.Contains(new SendProgressState.Transferring(1), progress.Seen);
        Assert.Equal(new SendProgressState.Finished(), progress.Last());
    }

    [Fact]
    public async Task FilesOverNativeStreams() {
        var requests = new Requests();
        var storage = Helpers.NewFolder();
        var receiver = new InternalNearbyServer(Helpers.NewDevice("receiver"), storage, requests);
        // The receiver has only BLE details and no TCP. The 133 given here comes back in the
        // host's record of the channel it opened.
        receiver.SetBluetoothLeDetails(new BluetoothLeConnectionInfo(Guid.NewGuid().ToString(), 133));
        await receiver.Start();
        var sender = new InternalNearbyServer(Helpers.NewDevice("sender"), Helpers.NewFolder(), null);
        // The L2CapHost recorder, wrapped around the receiver, lets the sender open its streams
        // without TCP. The send reports the Ble medium.
        var host = new L2CapHost(receiver);
        sender.AddL2CapClient(host);
        var files = WriteFiles(100_000, 3);
        var progress = new SendProgress();
        var sending = (await sender.ShareFiles(files.ToList(), false, null)).SendTo(await Helpers.Discover(receiver, "peripheral"), progress);

        AssertReceived(files, requests.Next().Accept()!, storage);
        await sending.WaitAsync(Helpers.Timeout);
        // The one opened channel is recorded with the peripheral id passed to Discover and the
        // number from BluetoothLeConnectionInfo.
        Assert.Equal(new[] { "peripheral 133" }, host.Opened.Seen);
        Assert.Contains(new SendProgressState.ConnectionMediumUpdate(ConnectionMedium.Ble), progress.Seen);
        Assert.Equal(new SendProgressState.Finished(), progress.Last());
    }

    [Fact]
    public async Task DeclinedShare() {
        var requests = new Requests();
        var receiver = await Helpers.StartServer("receiver", requests);
        var sender = await Helpers.StartServer("sender", null);
        var progress = new SendProgress();
        var sending = (await sender.ShareText("hello", false)).SendTo(await Helpers.Discover(receiver), progress);
        // Declining makes the pending send throw ConnectErrors.Declined, and the last send state
        // is Declined.
        requests.Next().Decline();
        await Assert.ThrowsAsync<ConnectErrors.Declined>(() => sending.WaitAsync(Helpers.Timeout));
        Assert.Equal(new SendProgressState.Declined(), progress.Last());
    }

    [Fact]
    public async Task CancelledReceive() {
        var requests = new Requests();
        var receiver = await Helpers.StartServer("receiver", requests);
        var sender = await Helpers.StartServer("sender", null);
        var progress = new SendProgress();
        // Eight million bytes keep the transfer running when the first Receiving state arrives.
        // The delegate cancels from inside that callback.
        var sending = (await sender.ShareFiles(WriteFiles(8_000_000).ToList(), false, null)).SendTo(await Helpers.Discover(receiver), progress);
        var request = requests.Next();
        var receiving = new ReceiveProgress { OnChange = state => { if (state is ReceiveProgressState.Receiving) request.Cancel(); } };
        request.SetProgressDelegate(receiving);
        // A cancelled Accept returns null instead of a list. The sender still completes without
        // throwing and ends in Cancelled.
        Assert.Null(request.Accept());
        await sending.WaitAsync(Helpers.Timeout);
        Assert.Equal(new ReceiveProgressState.Cancelled(), receiving.Last());
        Assert.Equal(new SendProgressState.Cancelled(), progress.Last());
    }

    [Fact]
    public async Task SendToRefusesWhatCannotBeSent() {
        var sender = new InternalNearbyServer(Helpers.NewDevice("sender"), Helpers.NewFolder(), null);
        var unknown = Helpers.NewDevice("unknown");
        // Empty text fails as NoTextProvided before any connection is tried.
        await Assert.ThrowsAsync<ConnectErrors.NoTextProvided>(async () => await (await sender.ShareText("", false)).SendTo(unknown, null));
        var sharing = new ShareProgress();
        // A missing file ends the share in Error, and a SendTo of that store then fails with
        // NoFilesProvided.
        var nothing = await sender.ShareFiles(new List<string> { "/nonexistent/file" }, false, sharing);
        Assert.Equal(new ShareProgressState.Error(), sharing.Last());
        await Assert.ThrowsAsync<ConnectErrors.NoFilesProvided>(() => nothing.SendTo(unknown, null));

        var text = await sender.ShareText("hello", false);
        // Protocol version 3 is rejected before any connection. A device that was never advertised
        // is Unreachable.
        await Assert.ThrowsAsync<ConnectErrors.InvalidProtocolVersion>(() => text.SendTo(unknown with { protocolVersion = 3 }, null));
        await Assert.ThrowsAsync<ConnectErrors.Unreachable>(() => text.SendTo(unknown, null));

        var stopped = await Helpers.StartServer("stopped", null);
        var stoppedDevice = await Helpers.Discover(stopped);
        await stopped.Stop();
        // Connecting to a stopped server fails with FailedToOpenTcpStream, and the message says
        // the connection was refused.
        var error = await Assert.ThrowsAsync<ConnectErrors.FailedToOpenTcpStream>(() => text.SendTo(stoppedDevice, null));
        Assert.Contains("refused", error.error);

        var bluetoothOnly = new InternalNearbyServer(Helpers.NewDevice("bluetooth"), Helpers.NewFolder(), null);
        bluetoothOnly.SetBluetoothLeDetails(new BluetoothLeConnectionInfo(Guid.NewGuid().ToString(), 129));
        await bluetoothOnly.Start();
        var bluetoothDevice = await Helpers.Discover(bluetoothOnly);
        // A device reachable only over BLE needs an L2Cap client: with none, SendTo fails with
        // InternalBleHandlerNotAvailable. With NoBluetooth it fails with
        // FailedToEstablishBleConnection instead, within Helpers.Timeout.
        await Assert.ThrowsAsync<ConnectErrors.InternalBleHandlerNotAvailable>(() => text.SendTo(bluetoothDevice, null));
        sender.AddL2CapClient(new NoBluetooth());
        await Assert.ThrowsAsync<ConnectErrors.FailedToEstablishBleConnection>(() => text.SendTo(bluetoothDevice, null).WaitAsync(Helpers.Timeout));
    }

    [Fact]
    public void StreamWithoutRequestIsDisconnected() {
        var server = new InternalNearbyServer(Helpers.NewDevice("server"), Helpers.NewFolder(), new Requests());
        // The two ends are connected to each other. The server takes one end as an incoming
        // connection. The three bytes are not a valid request, so the server disconnects and the
        // read comes back empty.
        var (ours, theirs) = StreamEnd.Pair();
        server.HandleIncomingConnection(theirs);
        ours.Write(new byte[] { 9, 9, 9 });
        Assert.Empty(ours.Read(16));
    }
}
