// Two nearby servers on this machine: "Laptop" finds "Phone" through its advertisement and shares
// with it; Phone accepts whatever arrives. Usage: dotnet run --project examples -- [file ...]
using InterShareSdk;

// One temporary folder holds the default file, the QR code image and a storage folder for each
// server.
var folder = Directory.CreateTempSubdirectory("nearby-example-").FullName;
var files = args.ToList();
// With no arguments, one small text file is written so there is always something to send.
if (files.Count == 0) {
    files.Add(Path.Combine(folder, "hello.txt"));
    File.WriteAllText(files[0], "Hello from the laptop.\n");
}

Console.WriteLine($"BLE service UUID:        {InterShareSdkMethods.GetBleServiceUuid()}");
Console.WriteLine($"BLE characteristic UUID: {InterShareSdkMethods.GetBleDiscoveryCharacteristicUuid()}");
Console.WriteLine($"Log file:                {InterShareSdkMethods.GetLogFilePathStr()}");

// Only Phone gets a delegate, so it is the side that answers requests. Laptop, with null, only
// sends.
var received = new AcceptAll();
var phone = await StartServer("Phone", received);
var laptop = await StartServer("Laptop", null);

// The advertisement bytes are parsed directly instead of scanning. Single() throws unless exactly
// one device was parsed.
var discovery = new InternalDiscovery(null);
discovery.ParseDiscoveryMessage(await phone.GetAdvertisementData(), null);
var phoneDevice = discovery.GetDevices().Single();
Console.WriteLine($"Laptop discovered {phoneDevice.name} ({phoneDevice.id}), protocol version {phoneDevice.protocolVersion}");
Console.WriteLine($"Is it compatible? {InterShareSdkMethods.IsCompatible(phoneDevice)}");

Console.WriteLine("\nSending a text:");
// SendTo finishes on the sender's side. WaitForOne then waits until Phone's delegate has accepted,
// so the steps do not overlap.
await (await laptop.ShareText("https://example.org/hello", false)).SendTo(phoneDevice, new PrintProgress());
received.WaitForOne();

Console.WriteLine($"\nSending {files.Count} file(s):");
await (await laptop.ShareFiles(files, false, null)).SendTo(phoneDevice, new PrintProgress());
received.WaitForOne();

Console.WriteLine("\nSharing through a link:");
// True enables link sharing, and only then does GenerateLink return a link, which the ! relies on.
var store = await laptop.ShareText("Shared through a link", true);
var link = store.GenerateLink()!;
var qrCode = Path.Combine(folder, "link.png");
// GenerateQrCode returns PNG bytes. With false the top-left pixel is light.
File.WriteAllBytes(qrCode, store.GenerateQrCode(false)!);
Console.WriteLine($"  link: {link}\n  QR code: {qrCode}");
// Phone fetches the share through the link itself. The request still arrives through AcceptAll.
await phone.RequestDownload(link);
received.WaitForOne();

await laptop.Stop();
await phone.Stop();

async Task<InternalNearbyServer> StartServer(string name, NearbyConnectionDelegate? requests) {
    // Each server gets a fresh id and its own storage folder named after it, which is where
    // accepted files are saved.
    var server = new InternalNearbyServer(new Device(Guid.NewGuid().ToString(), name, 1), Directory.CreateDirectory(Path.Combine(folder, name)).FullName, requests);
    // Port 0 leaves the choice of port to the system, so the two servers never compete for one.
    server.SetTcpDetails(new TcpConnectionInfo("127.0.0.1", 0));
    await server.Start();
    return server;
}

class PrintProgress: SendProgressDelegate {
    public void ProgressChanged(SendProgressState progress) {
        // Transferring updates below 1 are skipped, so of the transfer updates only the final
        // Transferring(1) is printed.
        if (progress is not SendProgressState.Transferring { progress: < 1 }) {
            Console.WriteLine($"  sender: {progress}");
        }
    }
}

class AcceptAll: NearbyConnectionDelegate {
    /// <summary>
    /// The count starts at 0, and each handled request adds one, which WaitForOne takes.
    /// </summary>
    readonly SemaphoreSlim done = new SemaphoreSlim(0);

    public void ReceivedConnectionRequest(ConnectionRequest request) {
        // File transfers carry no clipboard intent, so text is null and the file intent is printed
        // instead.
        var text = request.GetClipboardIntent()?.clipboardContent;
        Console.WriteLine($"  Phone got a request from {request.GetSender().name}: " +
            (text != null ? $"text \"{text}\", a link: {request.IsLink()}" : $"{request.GetFileTransferIntent()}"));
        // Accept returns the saved paths. They are empty for text and null for a cancelled
        // transfer, hence the fallback.
        var paths = request.Accept();
        foreach (var path in paths ?? new List<string>()) {
            Console.WriteLine($"  Phone received {path} ({new FileInfo(path).Length} bytes)");
        }
        // The release comes after Accept, so WaitForOne returns only once the files are written.
        done.Release();
    }

    public void WaitForOne() {
        // The 30-second limit turns a request that never arrives into an exception instead of a
        // hang.
        if (!done.Wait(TimeSpan.FromSeconds(30))) {
            throw new TimeoutException("nothing arrived");
        }
    }
}
