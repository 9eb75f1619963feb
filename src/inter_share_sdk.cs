/*
 * Converts two enums, a progress-state union and two error hierarchies to and from a big-endian
 * byte stream for values passed to and from Rust. Each converter class exposes a shared static
 * INSTANCE and three methods that must agree: Read decodes a 4-byte integer tag and then any
 * payload, Write emits the same tag and payload, and AllocationSize reports how many bytes Write
 * produces. Plain enums travel as their ordinal plus one, while union and error variants use fixed
 * tags numbered from 1. An unknown tag or an unmatched variant raises InternalException.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace InterShareSdk {
#pragma warning disable 8625
/// <summary>
/// Converts ConnectionIntentType as a single int whose wire value is the enum ordinal shifted up by
/// one.
/// </summary>
internal class FfiConverterTypeConnectionIntentType: FfiConverterRustBuffer<ConnectionIntentType> {
    public static FfiConverterTypeConnectionIntentType INSTANCE = new FfiConverterTypeConnectionIntentType();

    public override ConnectionIntentType Read(BigEndianStream stream) {
        // The shift undoes Write's +1, so wire value 1 decodes to ordinal 0, and wire value 0
        // becomes -1.
        var value = stream.ReadInt() - 1;
        // Rejects any decoded value with no matching enum member, such as the -1 produced by a
        // zero on the wire, rather than casting it blindly.
        if (!Enum.IsDefined(typeof(ConnectionIntentType), value)) {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeConnectionIntentType.Read()");
        }
        return (ConnectionIntentType)value;
    }

    /// <summary>
    /// The size is fixed at 4 because Write emits exactly one int and no payload, whatever the
    /// value.
    /// </summary>
    public override int AllocationSize(ConnectionIntentType value) {
        return 4;
    }

    /// <summary>
    /// Adding one here must stay paired with the subtraction in Read, or every value would decode
    /// as its neighbour.
    /// </summary>
    public override void Write(ConnectionIntentType value, BigEndianStream stream) {
        stream.WriteInt((int)value + 1);
    }
}



#pragma warning disable 8625
/// <summary>
/// Uses the same ordinal-plus-one int encoding as the converter above, applied to ConnectionMedium.
/// </summary>
internal class FfiConverterTypeConnectionMedium: FfiConverterRustBuffer<ConnectionMedium> {
    public static FfiConverterTypeConnectionMedium INSTANCE = new FfiConverterTypeConnectionMedium();

    public override ConnectionMedium Read(BigEndianStream stream) {
        // Wire value 2 decodes to ordinal 1; a zero or out-of-range value fails the IsDefined
        // check below.
        var value = stream.ReadInt() - 1;
        if (!Enum.IsDefined(typeof(ConnectionMedium), value)) {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeConnectionMedium.Read()");
        }
        return (ConnectionMedium)value;
    }

    public override int AllocationSize(ConnectionMedium value) {
        return 4;
    }

    public override void Write(ConnectionMedium value, BigEndianStream stream) {
        stream.WriteInt((int)value + 1);
    }
}



// Encapsulates an error state returned from Rust

// Error definition


    
    public class DiscoverySetupException: UniffiException {
        /// <summary>
        /// Both constructors are private, so only the nested variant classes below can derive from
        /// and build this exception.
        /// </summary>
        DiscoverySetupException(): base() {}
        DiscoverySetupException(string Message): base(Message) {}
        

    public class UnableToSetupUdp : DiscoverySetupException {
        
        public UnableToSetupUdp() {}
    }
    

    public class UnableToSetupMdns : DiscoverySetupException {
        
        public UnableToSetupMdns() {}
    }
    
    }

#pragma warning disable 8625
/// <summary>
/// Serializes DiscoverySetupException by variant: tag 1 for UnableToSetupUdp and tag 2 for
/// UnableToSetupMdns, with no payload after either tag.
/// </summary>
internal class FfiConverterTypeDiscoverySetupError: FfiConverterRustBuffer<DiscoverySetupException>, CallStatusErrorHandler<DiscoverySetupException> {
    public static FfiConverterTypeDiscoverySetupError INSTANCE = new FfiConverterTypeDiscoverySetupError();

    public override DiscoverySetupException Read(BigEndianStream stream) {
        // Unlike the enum converters, this tag is used as is, with no offset.
        var value = stream.ReadInt();
        switch(value) {
            
            case 1: return new DiscoverySetupException.UnableToSetupUdp();
            case 2: return new DiscoverySetupException.UnableToSetupMdns();
            
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeDiscoverySetupError.Read()");
        }
    }

    /// <summary>
    /// Both variants carry no fields, so each takes exactly the 4 bytes of its tag.
    /// </summary>
    public override int AllocationSize(DiscoverySetupException value) {
        switch(value) {
            
            case DiscoverySetupException.UnableToSetupUdp _: return 4;
            
            
            case DiscoverySetupException.UnableToSetupMdns _: return 4;
            
            
        }
        // This is reached only when the value is null or another subclass of
        // DiscoverySetupException, because neither case above matches it.
        throw new InternalException($"invalid error value '{value}' in FfiConverterTypeDiscoverySetupError.AllocationSize()");
    }

    /// <summary>
    /// The tags written here must match the cases in Read, or a round trip would yield the wrong
    /// variant.
    /// </summary>
    public override void Write(DiscoverySetupException value, BigEndianStream stream) {
        switch(value) {
            
            case DiscoverySetupException.UnableToSetupUdp _: stream.WriteInt(1); break;
            
            case DiscoverySetupException.UnableToSetupMdns _: stream.WriteInt(2); break;
            
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeDiscoverySetupError.Write()");
        }
    }
}

#pragma warning disable 8625
/// <summary>
/// Encodes each ReceiveProgressState variant as tags 1 through 6; only Receiving, tag 3, has a
/// payload, which is a double holding its progress.
/// </summary>
internal class FfiConverterTypeReceiveProgressState : FfiConverterRustBuffer<ReceiveProgressState> {
    public static FfiConverterRustBuffer<ReceiveProgressState> INSTANCE = new FfiConverterTypeReceiveProgressState();

    public override ReceiveProgressState Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            
            case 1: return new ReceiveProgressState.Unknown();
            case 2: return new ReceiveProgressState.Handshake();
            // The progress double is read straight after the tag, which matches the order in which
            // Write emits them.
            case 3: return new ReceiveProgressState.Receiving(
                FfiConverterDouble.INSTANCE.Read(stream)
                );
            case 4: return new ReceiveProgressState.Extracting();
            case 5: return new ReceiveProgressState.Cancelled();
            case 6: return new ReceiveProgressState.Finished();
            
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeReceiveProgressState.Read()");
        }
    }

    public override int AllocationSize(ReceiveProgressState value) {
        switch(value) {
            
            case ReceiveProgressState.Unknown _: return 4;
            case ReceiveProgressState.Handshake _: return 4;
            // Sized as the 4-byte tag plus whatever FfiConverterDouble reports for the progress
            // value; every other variant takes just the tag.
            case ReceiveProgressState.Receiving variant_value: return 4
                + FfiConverterDouble.INSTANCE.AllocationSize(variant_value.progress)
                ;
            case ReceiveProgressState.Extracting _: return 4;
            case ReceiveProgressState.Cancelled _: return 4;
            case ReceiveProgressState.Finished _: return 4;
            
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeReceiveProgressState.AllocationSize()");
        }
    }

    /// <summary>
    /// The tag always comes before any payload, because Read needs the tag to know whether a double
    /// follows.
    /// </summary>
    public override void Write(ReceiveProgressState value, BigEndianStream stream) {
        switch(value) {
            
            case ReceiveProgressState.Unknown _:
                stream.WriteInt(1);
                break;
            case ReceiveProgressState.Handshake _:
                stream.WriteInt(2);
                break;
            // The tag and then the progress value, in the same order that Read and AllocationSize
            // assume.
            case ReceiveProgressState.Receiving variant_value:
                stream.WriteInt(3);
                FfiConverterDouble.INSTANCE.Write(variant_value.progress, stream);
                break;
            case ReceiveProgressState.Extracting _:
                stream.WriteInt(4);
                break;
            case ReceiveProgressState.Cancelled _:
                stream.WriteInt(5);
                break;
            case ReceiveProgressState.Finished _:
                stream.WriteInt(6);
                break;
            
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeReceiveProgressState.Write()");
        }
    }
}



// Encapsulates an error state returned from Rust

// Error definition

public class RequestConvenienceShareErrors: UniffiException {
    /// <summary>
    /// Private constructors confine subclassing to the nested variants, so the converter's switch
    /// statements cover every variant that can be built.
    /// </summary>
    RequestConvenienceShareErrors(): base() {}
    RequestConvenienceShareErrors(string Message): base(Message) {}
    

    public class NotAValidLink : RequestConvenienceShareErrors {
        
        public NotAValidLink() {}
    }
    

    public class IncompatibleProtocolVersion : RequestConvenienceShareErrors {
        
        public IncompatibleProtocolVersion() {}
    }
    

    public class FailedToConnect : RequestConvenienceShareErrors {
        public string error;
        
        public FailedToConnect(string error) : base($"@error={error}") { this.error = error; }
    }

    
}

/// <summary>
/// Serializes RequestConvenienceShareErrors with tags 1 to 3; only FailedToConnect, tag 3, carries
/// a payload, which is its error string.
/// </summary>
internal class FfiConverterTypeRequestConvenienceShareErrors: FfiConverterRustBuffer<RequestConvenienceShareErrors>, CallStatusErrorHandler<RequestConvenienceShareErrors> {
    public static FfiConverterTypeRequestConvenienceShareErrors INSTANCE = new FfiConverterTypeRequestConvenienceShareErrors();

    public override RequestConvenienceShareErrors Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            
            case 1: return new RequestConvenienceShareErrors.NotAValidLink();
            case 2: return new RequestConvenienceShareErrors.IncompatibleProtocolVersion();
            // The string is decoded immediately after tag 3 and becomes both the error field and
            // the message of the new exception.
            case 3: return new RequestConvenienceShareErrors.FailedToConnect(
                FfiConverterString.INSTANCE.Read(stream)
                );
            
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeRequestConvenienceShareErrors.Read()");
        }
    }

    public override int AllocationSize(RequestConvenienceShareErrors value) {
        switch(value) {
            
            case RequestConvenienceShareErrors.NotAValidLink _: return 4;
            case RequestConvenienceShareErrors.IncompatibleProtocolVersion _: return 4;
            // Size is the tag plus the string's encoded size, so it grows with the length of the
            // error text.
            case RequestConvenienceShareErrors.FailedToConnect variant_value: return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.error)
                ;
            
        }
        throw new InternalException($"invalid error value '{value}' in FfiConverterTypeRequestConvenienceShareErrors.AllocationSize()");
    }

    public override void Write(RequestConvenienceShareErrors value, BigEndianStream stream) {
        switch(value) {
            
            case RequestConvenienceShareErrors.NotAValidLink _: stream.WriteInt(1); break;
            case RequestConvenienceShareErrors.IncompatibleProtocolVersion _: stream.WriteInt(2); break;
            // The tag is written before the string, which mirrors the order Read consumes them in.
            case RequestConvenienceShareErrors.FailedToConnect variant_value:
                stream.WriteInt(3);
                FfiConverterString.INSTANCE.Write(variant_value.error, stream);
                break;
            
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeRequestConvenienceShareErrors.Write()");
        }
    }
}



}
