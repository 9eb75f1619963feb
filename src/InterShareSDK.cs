#pragma warning disable 0105
using System;
using System.Runtime.CompilerServices;
namespace InterShareSdk;


/// <summary>
/// Both constructors are private, so callers can only create the nested variant classes; the base
/// type is never built on its own.
/// </summary>
public class TransmissionSetupException: UniffiException {
    private TransmissionSetupException() {}
    private TransmissionSetupException(string message): base(message) {}

    public class UnableToStartTcpServer: TransmissionSetupException {
        public string error;

        public UnableToStartTcpServer(string error): base("@error=" + error) {
            this.error = error;
        }
    }
}

/// <summary>
/// This type serves as the buffer converter for the error and also as the CallStatusErrorHandler
/// used to turn a failed native call into a TransmissionSetupException.
/// </summary>
internal class FfiConverterTypeTransmissionSetupError: FfiConverterRustBuffer<TransmissionSetupException>, CallStatusErrorHandler<TransmissionSetupException>
{
    public static FfiConverterTypeTransmissionSetupError INSTANCE = new FfiConverterTypeTransmissionSetupError();

    public override TransmissionSetupException Read(BigEndianStream stream)
    {
            // Tag 1 is the only variant recognized here, and its string payload follows the tag
            // directly in the stream.
            var value = stream.ReadInt();
            switch (value) {
            case 1: return new TransmissionSetupException.UnableToStartTcpServer(FfiConverterString.INSTANCE.Read(stream));
            default: throw new InternalException(String.Format("invalid error value '{0}' in FfiConverterTypeTransmissionSetupError.Read()", value));
        }
    }

    public override int AllocationSize(TransmissionSetupException value)
    {
        // A null value matches no type pattern, so it reaches the default branch and throws as
        // well.
        switch(value) {
            case TransmissionSetupException.UnableToStartTcpServer variant_value:
                // The size is 4 bytes for the tag plus whatever the string converter reports for
                // the error text.
                return 4
                    + FfiConverterString.INSTANCE.AllocationSize(variant_value.error);
            default:
                throw new InternalException(String.Format("invalid error value '{0}' in FfiConverterTypeTransmissionSetupError.AllocationSize()", value));
        }
    }

    public override void Write(TransmissionSetupException value, BigEndianStream stream)
    {
        switch(value) {
            case TransmissionSetupException.UnableToStartTcpServer variant_value:
                // The tag 1 written here must stay equal to the tag that Read checks, or a round
                // trip will fail.
                stream.WriteInt(1);
                FfiConverterString.INSTANCE.Write(variant_value.error, stream);
                break;
            default:
                throw new InternalException(String.Format("invalid error value '{0}' in FfiConverterTypeTransmissionSetupError.Write()", value));
        }
    }
}

internal class FfiConverterTypeVersionCompatibility: FfiConverterRustBuffer<VersionCompatibility>
{
    public static FfiConverterTypeVersionCompatibility INSTANCE = new FfiConverterTypeVersionCompatibility();

    public override VersionCompatibility Read(BigEndianStream stream)
    {
        // Wire values start at 1 while the C# enum starts at 0. For example, wire 1 becomes enum
        // value 0, and wire 0 becomes -1, which IsDefined rejects.
        var value = stream.ReadInt() - 1;
        if (!Enum.IsDefined(typeof(VersionCompatibility), value)) {
            throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeVersionCompatibility.Read()", value));
        }
        return (VersionCompatibility) value;
    }

    public override int AllocationSize(VersionCompatibility value)
    {
        // The enum has no payload, so its size is always just the 4-byte tag.
        return 4;
    }

    public override void Write(VersionCompatibility value, BigEndianStream stream)
    {
        // Adds 1 back to keep the same 1-based numbering on the wire that Read expects.
        stream.WriteInt((int) value + 1);
    }
}

internal class FfiConverterTypeSendProgressState : FfiConverterRustBuffer<SendProgressState>
{
    /// <summary>
    /// INSTANCE is declared as the base converter type, so callers reach it only through the base's
    /// members.
    /// </summary>
    public static FfiConverterRustBuffer<SendProgressState> INSTANCE = new FfiConverterTypeSendProgressState();

    public override SendProgressState Read(BigEndianStream stream)
    {
        // Tags 1 to 8 follow the order of the switch in Write. Only tag 4 (a connection medium)
        // and tag 5 (a double progress value) read a payload after the tag.
        var value = stream.ReadInt();
        switch (value) {
            case 1: return new SendProgressState.Unknown();
            case 2: return new SendProgressState.Connecting();
            case 3: return new SendProgressState.Requesting();
            case 4: return new SendProgressState.ConnectionMediumUpdate(
                FfiConverterTypeConnectionMedium.INSTANCE.Read(stream)
                );
            case 5: return new SendProgressState.Transferring(
                FfiConverterDouble.INSTANCE.Read(stream)
                );
            case 6: return new SendProgressState.Cancelled();
            case 7: return new SendProgressState.Finished();
            case 8: return new SendProgressState.Declined();
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeSendProgressState.Read()", value));
        }
    }

    public override int AllocationSize(SendProgressState value)
    {
        // Six variants cost only the 4-byte tag. The two variants with payloads add the size their
        // payload converter reports.
        switch(value) {
            case SendProgressState.Unknown _:
                return 4;
            case SendProgressState.Connecting _:
                return 4;
            case SendProgressState.Requesting _:
                return 4;
            case SendProgressState.ConnectionMediumUpdate variant_value:
                return 4
                    + FfiConverterTypeConnectionMedium.INSTANCE.AllocationSize(variant_value.medium);
                    case SendProgressState.Transferring variant_value:
                return 4
                    + FfiConverterDouble.INSTANCE.AllocationSize(variant_value.progress);
                    case SendProgressState.Cancelled _:
                return 4;
            case SendProgressState.Finished _:
                return 4;
            case SendProgressState.Declined _:
                return 4;
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeSendProgressState.AllocationSize()", value));
        }
    }

    public override void Write(SendProgressState value, BigEndianStream stream)
    {
        // Each case writes the tag first and then any payload, in the same order Read consumes
        // them. A null value falls through to the default branch and throws.
        switch(value) {
            case SendProgressState.Unknown _:
                stream.WriteInt(1);
                break;
            case SendProgressState.Connecting _:
                stream.WriteInt(2);
                break;
            case SendProgressState.Requesting _:
                stream.WriteInt(3);
                break;
            case SendProgressState.ConnectionMediumUpdate variant_value:
                stream.WriteInt(4);
                FfiConverterTypeConnectionMedium.INSTANCE.Write(variant_value.medium, stream);
                break;
            case SendProgressState.Transferring variant_value:
                stream.WriteInt(5);
                FfiConverterDouble.INSTANCE.Write(variant_value.progress, stream);
                break;
            case SendProgressState.Cancelled _:
                stream.WriteInt(6);
                break;
            case SendProgressState.Finished _:
                stream.WriteInt(7);
                break;
            case SendProgressState.Declined _:
                stream.WriteInt(8);
                break;
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeSendProgressState.Write()", value));
        }
    }
}

/// <summary>
/// Uses the same tag-then-payload scheme for the four share states, where only Compressing carries
/// data.
/// </summary>
internal class FfiConverterTypeShareProgressState : FfiConverterRustBuffer<ShareProgressState>
{
    public static FfiConverterRustBuffer<ShareProgressState> INSTANCE = new FfiConverterTypeShareProgressState();

    public override ShareProgressState Read(BigEndianStream stream)
    {
        // Tag 2 is followed by a double for compression progress. Tags 1, 3 and 4 have no payload.
        var value = stream.ReadInt();
        switch (value) {
            case 1: return new ShareProgressState.Unknown();
            case 2: return new ShareProgressState.Compressing(
                FfiConverterDouble.INSTANCE.Read(stream)
                );
            case 3: return new ShareProgressState.Finished();
            case 4: return new ShareProgressState.Error();
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeShareProgressState.Read()", value));
        }
    }

    public override int AllocationSize(ShareProgressState value)
    {
        switch(value) {
            case ShareProgressState.Unknown _:
                return 4;
            // Compressing costs 4 bytes for the tag plus the double converter's size for progress.
            // Every other state is 4 bytes.
            case ShareProgressState.Compressing variant_value:
                return 4
                    + FfiConverterDouble.INSTANCE.AllocationSize(variant_value.progress);
                    case ShareProgressState.Finished _:
                return 4;
            case ShareProgressState.Error _:
                return 4;
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeShareProgressState.AllocationSize()", value));
        }
    }

    public override void Write(ShareProgressState value, BigEndianStream stream)
    {
        // These tag numbers must match the cases in Read above; changing one side alone would
        // decode a value as the wrong state.
        switch(value) {
            case ShareProgressState.Unknown _:
                stream.WriteInt(1);
                break;
            case ShareProgressState.Compressing variant_value:
                stream.WriteInt(2);
                FfiConverterDouble.INSTANCE.Write(variant_value.progress, stream);
                break;
            case ShareProgressState.Finished _:
                stream.WriteInt(3);
                break;
            case ShareProgressState.Error _:
                stream.WriteInt(4);
                break;
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeShareProgressState.Write()", value));
        }
    }
}
