/*
 * Defines the plain data records exchanged through the SDK, each paired with a converter derived
 * from FfiConverterRustBuffer that reads, sizes and writes it field by field on a BigEndianStream.
 * Each converter delegates to the per-type converters for strings, optional values and fixed-width
 * integers, and the record's field order is the wire layout. Read, AllocationSize and Write within
 * one converter must therefore visit the same fields in the same order. ConnectErrors is an
 * exception hierarchy where each failure kind is a nested subclass, some carrying an error string.
 */
using System.Diagnostics.CodeAnalysis;

namespace InterShareSdk;

/// <summary>
/// Record containing all information required to connect via Bluetooth Low Energy.
/// </summary>
public record BluetoothLeConnectionInfo(string uuid, uint psm) {
}

/// <summary>
/// Lays out BluetoothLeConnectionInfo as uuid (string) followed by psm (uint32); Read,
/// AllocationSize and Write must keep this order or every later field is decoded from the wrong
/// bytes.
/// </summary>
class FfiConverterTypeBluetoothLeConnectionInfo: FfiConverterRustBuffer<BluetoothLeConnectionInfo> {
    /// <summary>
    /// Callers share this one instance; the converter has no fields of its own, so sharing it
    /// carries no state between calls.
    /// </summary>
    public static FfiConverterTypeBluetoothLeConnectionInfo INSTANCE = new FfiConverterTypeBluetoothLeConnectionInfo();

    /// <summary>
    /// C# evaluates constructor arguments left to right, so uuid is consumed from the stream before
    /// psm, which is what makes the argument order match the wire order.
    /// </summary>
    public override BluetoothLeConnectionInfo Read(BigEndianStream stream) {
        return new BluetoothLeConnectionInfo(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterUInt32.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Must count exactly the bytes Write emits for the same value, since it is the sum of the
    /// per-field sizes in the same field order.
    /// </summary>
    public override int AllocationSize(BluetoothLeConnectionInfo value) {
        return
            FfiConverterString.INSTANCE.AllocationSize(value.uuid) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.psm);
    }

    public override void Write(BluetoothLeConnectionInfo value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.uuid, stream);
            FfiConverterUInt32.INSTANCE.Write(value.psm, stream);
    }
}


public record ClipboardTransferIntent(string clipboardContent) {
}

/// <summary>
/// Single-field layout: the record is encoded as just its clipboard text through the string
/// converter, with nothing added around it.
/// </summary>
class FfiConverterTypeClipboardTransferIntent: FfiConverterRustBuffer<ClipboardTransferIntent> {
    public static FfiConverterTypeClipboardTransferIntent INSTANCE = new FfiConverterTypeClipboardTransferIntent();

    public override ClipboardTransferIntent Read(BigEndianStream stream) {
        return new ClipboardTransferIntent(
            FfiConverterString.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(ClipboardTransferIntent value) {
        return
            FfiConverterString.INSTANCE.AllocationSize(value.clipboardContent);
    }

    public override void Write(ClipboardTransferIntent value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.clipboardContent, stream);
    }
}


/// <summary>
/// A declaration of all properties of a discovered device.
/// </summary>
public record Device(string id, string name, int deviceType, uint? protocolVersion = null) {
}

/// <summary>
/// Device is encoded as id, name, deviceType, then protocolVersion through the optional converter,
/// so a null version is written and read back as null. The record's default of null only affects C#
/// construction; the field is still always present on the wire.
/// </summary>
class FfiConverterTypeDevice: FfiConverterRustBuffer<Device> {
    public static FfiConverterTypeDevice INSTANCE = new FfiConverterTypeDevice();

    /// <summary>
    /// id and name are both strings, so swapping these two reads would not fail but would silently
    /// exchange the device's id and name.
    /// </summary>
    public override Device Read(BigEndianStream stream) {
        return new Device(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterInt32.INSTANCE.Read(stream),
            FfiConverterOptionalUInt32.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(Device value) {
        return
            FfiConverterString.INSTANCE.AllocationSize(value.id) +
            FfiConverterString.INSTANCE.AllocationSize(value.name) +
            FfiConverterInt32.INSTANCE.AllocationSize(value.deviceType) +
            FfiConverterOptionalUInt32.INSTANCE.AllocationSize(value.protocolVersion);
    }

    /// <summary>
    /// Write order must mirror Read above: id, name, deviceType, protocolVersion.
    /// </summary>
    public override void Write(Device value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.id, stream);
            FfiConverterString.INSTANCE.Write(value.name, stream);
            FfiConverterInt32.INSTANCE.Write(value.deviceType, stream);
            FfiConverterOptionalUInt32.INSTANCE.Write(value.protocolVersion, stream);
    }
}

public record FileTransferIntent(string? fileName, ulong fileSize, ulong fileCount) {
}

/// <summary>
/// fileName goes through the optional string converter, so a null name is encoded rather than
/// rejected. fileSize and fileCount are both UInt64, so a misordered read or write swaps them
/// without any error.
/// </summary>
class FfiConverterTypeFileTransferIntent: FfiConverterRustBuffer<FileTransferIntent> {
    public static FfiConverterTypeFileTransferIntent INSTANCE = new FfiConverterTypeFileTransferIntent();

    public override FileTransferIntent Read(BigEndianStream stream) {
        return new FileTransferIntent(
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterUInt64.INSTANCE.Read(stream),
            FfiConverterUInt64.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(FileTransferIntent value) {
        return
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.fileName) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.fileSize) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.fileCount);
    }

    public override void Write(FileTransferIntent value, BigEndianStream stream) {
            FfiConverterOptionalString.INSTANCE.Write(value.fileName, stream);
            FfiConverterUInt64.INSTANCE.Write(value.fileSize, stream);
            FfiConverterUInt64.INSTANCE.Write(value.fileCount, stream);
    }
}


/// <summary>
/// TCP connection information such as the external IP and port.
/// </summary>
public record TcpConnectionInfo(string hostname, uint port) {
}

/// <summary>
/// Same wire shape as BluetoothLeConnectionInfo (a string then a uint32), but a separate converter
/// so each record type keeps its own encoding.
/// </summary>
class FfiConverterTypeTcpConnectionInfo: FfiConverterRustBuffer<TcpConnectionInfo> {
    public static FfiConverterTypeTcpConnectionInfo INSTANCE = new FfiConverterTypeTcpConnectionInfo();

    public override TcpConnectionInfo Read(BigEndianStream stream) {
        return new TcpConnectionInfo(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterUInt32.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(TcpConnectionInfo value) {
        return
            FfiConverterString.INSTANCE.AllocationSize(value.hostname) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.port);
    }

    /// <summary>
    /// hostname must be written before port to match the order Read consumes them in.
    /// </summary>
    public override void Write(TcpConnectionInfo value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.hostname, stream);
            FfiConverterUInt32.INSTANCE.Write(value.port, stream);
    }
}

/// <summary>
/// Callers can catch ConnectErrors to handle any connection failure, or a nested subclass to react
/// to one specific cause.
/// </summary>
public class ConnectErrors: UniffiException {
    // Each variant is a nested class
    public class InvalidProtocolVersion : ConnectErrors {
        /// <summary>
        /// Variants without parameters carry no detail beyond their type; the exception message
        /// comes from the base constructor.
        /// </summary>
        public InvalidProtocolVersion() : base() { }
    }
    public class Unreachable : ConnectErrors {
        public Unreachable() : base() { }
    }
    public class NoTextProvided : ConnectErrors {
        public NoTextProvided() : base() { }
    }
    public class NoFilesProvided : ConnectErrors {
        public NoFilesProvided() : base() { }
    }
    public class FailedToGetConnectionDetails : ConnectErrors {
        public FailedToGetConnectionDetails() : base() { }
    }
    public class Declined : ConnectErrors {
        public Declined() : base() { }
    }
    public class FailedToGetTcpDetails : ConnectErrors {
        public FailedToGetTcpDetails() : base() { }
    }
    public class FailedToGetSocketAddress : ConnectErrors {
        public FailedToGetSocketAddress() : base() { }
    }
    public class FailedToOpenTcpStream : ConnectErrors {
        public string error;
        public FailedToOpenTcpStream(string error) : base($"@error={ error}"
        ) {
            this.error = error;
        }
    }
    public class FailedToEncryptStream : ConnectErrors {
        public string error;
        public FailedToEncryptStream(string error) : base($"@error={ error}"
        ) {
            this.error = error;
        }
    }
    public class FailedToDetermineFileSize : ConnectErrors {
        public string error;
        public FailedToDetermineFileSize(string error) : base($"@error={ error}"
        ) {
            this.error = error;
        }
    }
    public class FailedToGetTransferRequestResponse : ConnectErrors {
        public string error;
        public FailedToGetTransferRequestResponse(string error) : base($"@error={ error}"
        ) {
            this.error = error;
        }
    }
    /// <summary>
    /// The BLE-related variants, like the other parameterless ones, carry no data and are told
    /// apart only by their type.
    /// </summary>
    public class FailedToGetBleDetails : ConnectErrors {
        public FailedToGetBleDetails() : base() { }
    }
    public class InternalBleHandlerNotAvailable : ConnectErrors {
        public InternalBleHandlerNotAvailable() : base() { }
    }
    public class FailedToEstablishBleConnection : ConnectErrors {
        public FailedToEstablishBleConnection() : base() { }
    }

    // Top level class has a private constructor.
    // Developers should use nested class types instead
    private ConnectErrors() : base() {}

    // Top level class implements exception
    private ConnectErrors(string Message): base(Message) { }
}
