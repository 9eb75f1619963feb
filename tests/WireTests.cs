/*
 * Checks the exact bytes that converters lower and lift for a record, an error, a progress state
 * and plain enums. Lowered copies the bytes out of a RustBuffer and frees it. Lifted builds a
 * buffer from given bytes and hands it to the converter, so each case checks the encoding in both
 * directions.
 */
using InterShareSdk;

namespace InterShareSdk.Tests;

/// <summary>
/// The wire rules that every converter rests on: big-endian, optional as a byte then the value,
/// variants as an i32 tag counted from 1.
/// </summary>
public class WireTests {
    /// <summary>
    /// Lower allocates the buffer. Its bytes are copied into an array before Free, so the result
    /// stays valid after the buffer is released.
    /// </summary>
    static byte[] Lowered<T>(FfiConverterRustBuffer<T> converter, T value) {
        var buffer = converter.Lower(value);
        var bytes = buffer.AsStream().ReadBytes((int)buffer.len);
        RustBuffer.Free(buffer);
        return bytes;
    }

    /// <summary>
    /// The buffer is allocated at exactly the input length and filled before Lift reads it.
    /// </summary>
    static T Lifted<T>(FfiConverterRustBuffer<T> converter, params byte[] bytes) {
        var buffer = RustBuffer.Alloc(bytes.Length);
        buffer.AsWriteableStream().WriteBytes(bytes);
        return converter.Lift(buffer);
    }

    [Fact]
    public void RecordWithOptionalField() {
        var without = new Device("id", "n", 3);
        // Each string is a 4-byte length and then its bytes, so "id" becomes 0,0,0,2,'i','d'. The
        // third field, 3, becomes 0,0,0,3. The trailing 0 marks the optional protocolVersion as
        // absent.
        byte[] fields = { 0, 0, 0, 2, (byte)'i', (byte)'d', 0, 0, 0, 1, (byte)'n', 0, 0, 0, 3 };
        Assert.Equal(fields.Append((byte)0), Lowered(FfiConverterTypeDevice.INSTANCE, without));
        // 258 is 0x102, so a present version is the marker 1 followed by 0,0,1,2.
        Assert.Equal(fields.Concat(new byte[] { 1, 0, 0, 1, 2 }), Lowered(FfiConverterTypeDevice.INSTANCE, without with { protocolVersion = 258 }));
        Assert.Equal(without with { protocolVersion = 258 }, Lifted(FfiConverterTypeDevice.INSTANCE, fields.Concat(new byte[] { 1, 0, 0, 1, 2 }).ToArray()));
    }

    [Fact]
    public void ErrorWithPayload() {
        // Tag 9 for FailedToOpenTcpStream, followed by the string payload "no" with its 4-byte
        // length.
        byte[] wire = { 0, 0, 0, 9, 0, 0, 0, 2, (byte)'n', (byte)'o' };
        Assert.Equal(wire, Lowered(FfiConverterTypeConnectErrors.INSTANCE, new ConnectErrors.FailedToOpenTcpStream("no")));
        var error = Assert.IsType<ConnectErrors.FailedToOpenTcpStream>(Lifted(FfiConverterTypeConnectErrors.INSTANCE, wire));
        Assert.Equal("no", error.error);
        // Declined has no payload, so its tag alone lifts.
        Assert.IsType<ConnectErrors.Declined>(Lifted(FfiConverterTypeConnectErrors.INSTANCE, 0, 0, 0, 6));
    }

    [Fact]
    public void StateWithPayload() {
        // The medium is written as its own i32 tag, 2, after the variant's tag, 4.
        Assert.Equal(new byte[] { 0, 0, 0, 4, 0, 0, 0, 2 }, Lowered(FfiConverterTypeSendProgressState.INSTANCE, new SendProgressState.ConnectionMediumUpdate(ConnectionMedium.WiFi)));
        // 0.5 as a big-endian IEEE 754 double is 0x3FE0000000000000, written after tag 3.
        byte[] half = { 0, 0, 0, 3, 0x3f, 0xe0, 0, 0, 0, 0, 0, 0 };
        Assert.Equal(half, Lowered(FfiConverterTypeReceiveProgressState.INSTANCE, new ReceiveProgressState.Receiving(0.5)));
        Assert.Equal(new ReceiveProgressState.Receiving(0.5), Lifted(FfiConverterTypeReceiveProgressState.INSTANCE, half));
    }

    [Fact]
    public void EnumTagsStartAtOneAndUnknownTagsAreRejected() {
        Assert.Equal(new byte[] { 0, 0, 0, 1 }, Lowered(FfiConverterTypeVersionCompatibility.INSTANCE, VersionCompatibility.Compatible));
        Assert.Equal(ConnectionIntentType.Clipboard, Lifted(FfiConverterTypeConnectionIntentType.INSTANCE, 0, 0, 0, 2));
        // Tag 0, and tags that no variant uses, throw InternalException rather than yielding a
        // default value.
        Assert.Throws<InternalException>(() => Lifted(FfiConverterTypeConnectionIntentType.INSTANCE, 0, 0, 0, 0));
        Assert.Throws<InternalException>(() => Lifted(FfiConverterTypeVersionCompatibility.INSTANCE, 0, 0, 0, 4));
        Assert.Throws<InternalException>(() => Lifted(FfiConverterTypeShareProgressState.INSTANCE, 0, 0, 0, 5));
    }
}
