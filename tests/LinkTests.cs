/*
 * Covers link sharing. ShareText with its second argument true gives a store whose link names the
 * sharer's address and port, and whose QR code PNG encodes that same link. The zbarimg tool
 * decodes the QR code. FirstPixel reads the raw PNG to check the colour choice. A second server
 * then fetches the share with RequestDownload. It receives an ordinary connection request, and
 * bad, mismatched or unreachable links fail with distinct errors.
 */
using System.Diagnostics;
using System.IO.Compression;
using InterShareSdk;

namespace InterShareSdk.Tests;

public class LinkTests {
    static string DecodeQrCode(byte[] png) {
        var path = Path.Combine(Helpers.NewFolder(), "code.png");
        File.WriteAllBytes(path, png);
        // zbarimg must be on the PATH. With --raw it prints only the decoded text, -q silences its
        // status lines, and the trailing newline is trimmed off.
        using var zbar = Process.Start(new ProcessStartInfo("zbarimg", new[] { "--raw", "-q", path }) { RedirectStandardOutput = true })!;
        var text = zbar.StandardOutput.ReadToEnd();
        Assert.True(zbar.WaitForExit(Helpers.Timeout));
        return text.Trim();
    }

    /// <summary>
    /// The grey value of the top left pixel of a PNG whose rows are not filtered.
    /// </summary>
    static byte FirstPixel(byte[] png) {
        var data = new MemoryStream();
        // PNG chunks start after the 8-byte signature. Each chunk holds a 4-byte length, a 4-byte
        // type, its data and a 4-byte CRC, hence the step of 12 + length. The data of every IDAT
        // chunk is joined, because one zlib stream may span several chunks.
        for (int at = 8; at < png.Length; ) {
            var length = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(at));
            if (System.Text.Encoding.ASCII.GetString(png, at + 4, 4) == "IDAT") {
                data.Write(png, at + 8, length);
            }
            at += 12 + length;
        }
        data.Position = 0;
        // Each decompressed row begins with its filter byte, which is 0 when rows are unfiltered.
        // The pixel comes next, so two bytes are enough: a white first pixel reads back as 255.
        var rows = new byte[2];
        new ZLibStream(data, CompressionMode.Decompress).ReadExactly(rows);
        return rows[1];
    }

    [Fact]
    public async Task ShareLinkBringsTheShare() {
        var port = Helpers.FreePort();
        var sharer = await Helpers.StartServer("sharer", null, port: port);
        var store = await sharer.ShareText("shared through a link", true);
        var link = store.GenerateLink()!;
        Assert.Contains($"127.0.0.1:{port}", link);
        Assert.Equal(link, DecodeQrCode(store.GenerateQrCode(false)!));
        // With false the top-left pixel is light (255), and with true it is dark (0).
        Assert.Equal(255, FirstPixel(store.GenerateQrCode(false)!));
        Assert.Equal(0, FirstPixel(store.GenerateQrCode(true)!));

        var requests = new Requests();
        var requester = await Helpers.StartServer("requester", requests);
        await requester.RequestDownload(link);
        var request = requests.Next();
        Assert.Equal("sharer", request.GetSender().name);
        Assert.Equal("shared through a link", request.GetClipboardIntent()!.clipboardContent);
        // Accepting a text share saves no files, so the list is empty rather than null.
        Assert.Empty(request.Accept()!);
    }

    [Fact]
    public async Task NoLinkWithoutConvenienceSharing() {
        var sharer = await Helpers.StartServer("sharer", null);
        var store = await sharer.ShareText("private", false);
        // Without convenience sharing, the store makes neither a link nor a QR code.
        Assert.Null(store.GenerateLink());
        Assert.Null(store.GenerateQrCode(false));
    }

    [Fact]
    public async Task RequestDownloadRefusesBadLinks() {
        var requester = await Helpers.StartServer("requester", new Requests());
        await Assert.ThrowsAsync<RequestConvenienceShareErrors.NotAValidLink>(() => requester.RequestDownload("not a link"));
        var sharer = await Helpers.StartServer("sharer", null);
        var link = (await sharer.ShareText("text", true)).GenerateLink()!;
        // Rewriting the link's v= value to 3 is refused as IncompatibleProtocolVersion before any
        // connection is tried.
        await Assert.ThrowsAsync<RequestConvenienceShareErrors.IncompatibleProtocolVersion>(() => requester.RequestDownload(link.Replace($"v={Helpers.StandInProtocolVersion}", "v=3")));
        await sharer.Stop();
        // Once the sharer has stopped, the same link fails with FailedToConnect, and the message
        // says the connection was refused.
        var error = await Assert.ThrowsAsync<RequestConvenienceShareErrors.FailedToConnect>(() => requester.RequestDownload(link));
        Assert.Contains("refused", error.error);
    }
}
