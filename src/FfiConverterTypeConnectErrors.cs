/*
 * Converts ConnectErrors values to and from a big-endian byte stream, encoding each one as a
 * 4-byte integer tag. Four of the variants also carry an error string after the tag. Read turns a
 * tag back into a variant, and Write encodes a variant as its tag plus any payload. AllocationSize
 * reports how many bytes Write will produce, so a buffer can be sized before writing. All three
 * methods share one numbering, 1 through 15, and must stay in step: a tag changed in one method
 * but not the others makes encoded values decode as the wrong variant or fail.
 */
namespace InterShareSdk {
/// <summary>
/// Because it also implements CallStatusErrorHandler, this converter can be supplied wherever a
/// ConnectErrors error handler is expected.
/// </summary>
class FfiConverterTypeConnectErrors : FfiConverterRustBuffer<ConnectErrors>, CallStatusErrorHandler<ConnectErrors> {
    /// <summary>
    /// Shared instance; the converter keeps no per-call state, so one object serves every call.
    /// </summary>
    public static FfiConverterTypeConnectErrors INSTANCE = new FfiConverterTypeConnectErrors();

    public override ConnectErrors Read(BigEndianStream stream) {
        // The tag is consumed first. For tags 9 to 12 the string payload follows immediately, so
        // after Read returns, the stream is positioned past the whole encoded value.
        var value = stream.ReadInt();
        switch (value) {
            case 1: return new ConnectErrors.InvalidProtocolVersion();
            case 2: return new ConnectErrors.Unreachable();
            case 3: return new ConnectErrors.NoTextProvided();
            case 4: return new ConnectErrors.NoFilesProvided();
            case 5: return new ConnectErrors.FailedToGetConnectionDetails();
            case 6: return new ConnectErrors.Declined();
            case 7: return new ConnectErrors.FailedToGetTcpDetails();
            case 8: return new ConnectErrors.FailedToGetSocketAddress();
            // Tags 9 to 12 read a string right after the tag, in the same order Write emits them.
            // For example, FailedToOpenTcpStream arrives as the int 9 followed by the encoded
            // error text.
            case 9: return new ConnectErrors.FailedToOpenTcpStream(FfiConverterString.INSTANCE.Read(stream));
            case 10: return new ConnectErrors.FailedToEncryptStream(FfiConverterString.INSTANCE.Read(stream));
            case 11: return new ConnectErrors.FailedToDetermineFileSize(FfiConverterString.INSTANCE.Read(stream));
            case 12: return new ConnectErrors.FailedToGetTransferRequestResponse(FfiConverterString.INSTANCE.Read(stream));
            case 13: return new ConnectErrors.FailedToGetBleDetails();
            case 14: return new ConnectErrors.InternalBleHandlerNotAvailable();
            case 15: return new ConnectErrors.FailedToEstablishBleConnection();
            // A tag outside 1 to 15, such as 0 or 16, does not match any known variant, so the
            // method throws instead of guessing.
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeConnectErrors.Read()");
        }
    }

    public override int AllocationSize(ConnectErrors value) {
        // Every variant costs 4 bytes for its int tag, and the variants without a payload need
        // nothing more.
        if (value is ConnectErrors.InvalidProtocolVersion) {
            return 4;
        }
        if (value is ConnectErrors.Unreachable) {
            return 4;
        }
        if (value is ConnectErrors.NoTextProvided) {
            return 4;
        }
        if (value is ConnectErrors.NoFilesProvided) {
            return 4;
        }
        if (value is ConnectErrors.FailedToGetConnectionDetails) {
            return 4;
        }
        if (value is ConnectErrors.Declined) {
            return 4;
        }
        if (value is ConnectErrors.FailedToGetTcpDetails) {
            return 4;
        }
        if (value is ConnectErrors.FailedToGetSocketAddress) {
            return 4;
        }
        if (value is ConnectErrors.FailedToOpenTcpStream) {
            var variant = (ConnectErrors.FailedToOpenTcpStream)value;
            // The size is the 4-byte tag plus whatever the string converter reports for the error
            // text, matching exactly what Write emits for this variant.
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant.@error);
        }
        if (value is ConnectErrors.FailedToEncryptStream) {
            var variant = (ConnectErrors.FailedToEncryptStream)value;
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant.@error);
        }
        if (value is ConnectErrors.FailedToDetermineFileSize) {
            var variant = (ConnectErrors.FailedToDetermineFileSize)value;
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant.@error);
        }
        if (value is ConnectErrors.FailedToGetTransferRequestResponse) {
            var variant = (ConnectErrors.FailedToGetTransferRequestResponse)value;
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant.@error);
        }
        if (value is ConnectErrors.FailedToGetBleDetails) {
            return 4;
        }
        if (value is ConnectErrors.InternalBleHandlerNotAvailable) {
            return 4;
        }
        if (value is ConnectErrors.FailedToEstablishBleConnection) {
            return 4;
        }
        // Reached for a null value, since a type test on null is false, or for any variant not
        // listed above.
        throw new InternalException($"invalid error value '{value}' in FfiConverterTypeConnectErrors.AllocationSize()");
    }

    public override void Write(ConnectErrors value, BigEndianStream stream) {
        // Variants are checked in tag order. Each branch writes the tag first and returns
        // immediately, so at most one tag is written per value.
        if (value is ConnectErrors.InvalidProtocolVersion) {
            stream.WriteInt(1);
            return;
        }
        if (value is ConnectErrors.Unreachable) {
            stream.WriteInt(2);
            return;
        }
        if (value is ConnectErrors.NoTextProvided) {
            stream.WriteInt(3);
            return;
        }
        if (value is ConnectErrors.NoFilesProvided) {
            stream.WriteInt(4);
            return;
        }
        if (value is ConnectErrors.FailedToGetConnectionDetails) {
            stream.WriteInt(5);
            return;
        }
        if (value is ConnectErrors.Declined) {
            stream.WriteInt(6);
            return;
        }
        if (value is ConnectErrors.FailedToGetTcpDetails) {
            stream.WriteInt(7);
            return;
        }
        if (value is ConnectErrors.FailedToGetSocketAddress) {
            stream.WriteInt(8);
            return;
        }
        if (value is ConnectErrors.FailedToOpenTcpStream) {
            var variant = (ConnectErrors.FailedToOpenTcpStream)value;
            stream.WriteInt(9);
            // The string is written after the tag, because Read expects the payload in that
            // position.
            FfiConverterString.INSTANCE.Write(variant.@error, stream);
            return;
        }
        if (value is ConnectErrors.FailedToEncryptStream) {
            var variant = (ConnectErrors.FailedToEncryptStream)value;
            stream.WriteInt(10);
            FfiConverterString.INSTANCE.Write(variant.@error, stream);
            return;
        }
        if (value is ConnectErrors.FailedToDetermineFileSize) {
            var variant = (ConnectErrors.FailedToDetermineFileSize)value;
            stream.WriteInt(11);
            FfiConverterString.INSTANCE.Write(variant.@error, stream);
            return;
        }
        if (value is ConnectErrors.FailedToGetTransferRequestResponse) {
            var variant = (ConnectErrors.FailedToGetTransferRequestResponse)value;
            stream.WriteInt(12);
            FfiConverterString.INSTANCE.Write(variant.@error, stream);
            return;
        }
        if (value is ConnectErrors.FailedToGetBleDetails) {
            stream.WriteInt(13);
            return;
        }
        if (value is ConnectErrors.InternalBleHandlerNotAvailable) {
            stream.WriteInt(14);
            return;
        }
        if (value is ConnectErrors.FailedToEstablishBleConnection) {
            stream.WriteInt(15);
            return;
        }
        // Null or unlisted variants throw before anything is written, so the stream is left
        // unchanged for that value.
        throw new InternalException($"invalid error value '{value}' in FfiConverterTypeConnectErrors.Write()");
    }

}
}
