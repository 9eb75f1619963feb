/*
 * Declares the managed entry points into the native intershare_sdk library and verifies, once,
 * that the loaded library matches these declarations before any of them is used. Object methods
 * take an opaque IntPtr for the native object plus a ref UniffiRustCallStatus that the native side
 * fills on return. Entry points without that status argument return an IntPtr future handle, which
 * is driven through the rust_future poll, complete and free families further down. The static
 * constructor checks a contract version and one checksum per exported function or callback method,
 * then registers the callback tables. The nested delegate and struct types describe the function
 * pointers and records both sides exchange when native code calls back into managed code.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#pragma warning disable 8625

namespace InterShareSdk {
/// <summary>
/// Holds no instance state; every member is static. The static constructor runs before any extern
/// here is reached through this class. If a check throws, the runtime wraps the exception in a
/// TypeInitializationException, and every later access to the class throws again. A mismatched
/// native library therefore makes the whole binding unusable rather than failing on one call.
/// </summary>
internal static class _UniFFILib {

    /// <summary>
    /// Each extern is resolved by name in the native library intershare_sdk, so the C# method name
    /// must stay identical to the exported symbol. A renamed method fails with an
    /// EntryPointNotFoundException at its first call, not when the class loads. Clone takes a
    /// pointer the caller already holds and returns a pointer the caller owns separately and must
    /// later hand to the matching free function.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_clone_sharestore(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Releases one owned reference. The IntPtr must not be passed to any sharestore function
    /// afterwards, and each pointer obtained from clone is passed here exactly once.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_free_sharestore(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The result comes back serialized in a RustBuffer, and ownership of that buffer passes to the
    /// caller. The status argument must be checked before reading the buffer, because on an error
    /// the buffer does not hold a result.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_sharestore_generate_link(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// darkMode is a boolean carried as a signed byte. is_link's result and the
    /// allowConvenienceShare arguments further down use the same sbyte form.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_sharestore_generate_qr_code(IntPtr ptr,
    sbyte darkMode,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// This entry point has no status argument and returns an IntPtr, which makes it asynchronous:
    /// the pointer is a future handle, not a result. The outcome and any error are only collected
    /// later by passing this handle to one of the rust_future families below. Both RustBuffer
    /// arguments are handed over to the native side by the call.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_sharestore_send_to(IntPtr ptr,
    RustBuffer receiver,RustBuffer progressDelegate
    );
    /// <summary>
    /// Connection request pointers follow the same clone and free ownership pair as the share
    /// store. Each clone result is a separate owned pointer that needs its own free call.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_clone_connectionrequest(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Frees one owned connection request pointer. No method below may be called with a pointer
    /// after it has gone through here.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_free_connectionrequest(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// accept returns its result serialized in a RustBuffer. cancel and decline return nothing and
    /// report only through the status argument.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_accept(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// cancel and decline have identical signatures. Which native behaviour runs is decided
    /// entirely by the exported symbol name, so the two declarations must not be swapped.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_connectionrequest_cancel(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_connectionrequest_decline(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Both intent getters return serialized bytes in a RustBuffer. Each buffer has to be read with
    /// the reader that matches that method's own declared return type, because the bytes carry no
    /// type tag that these declarations could check.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_clipboard_intent(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_file_transfer_intent(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// get_intent_type and get_sender also return serialized RustBuffers. They follow the same
    /// rule: read the status first, then the buffer.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_intent_type(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_sender(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The boolean result arrives as an sbyte. On an error reported through the status, the
    /// returned byte is not a result and must not be interpreted.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern sbyte uniffi_intershare_sdk_fn_method_connectionrequest_is_link(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The delegate crosses as a ulong handle rather than a pointer. The native side keeps that
    /// number and later passes it back as uniffiHandle to the callback functions installed through
    /// the vtables. The managed side must therefore be able to map the number back to its object
    /// until the table's free slot is called for it.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_connectionrequest_set_progress_delegate(IntPtr ptr,
    ulong @delegate,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// newState is serialized into a RustBuffer whose ownership passes to the native call, so the
    /// caller must not free it afterwards.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_connectionrequest_update_progress(IntPtr ptr,
    RustBuffer newState,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Discovery objects use the same clone and free ownership pair as the other object types in
    /// this class.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_clone_internaldiscovery(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_free_internaldiscovery(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The constructor receives its delegate serialized in a RustBuffer, unlike the bare ulong
    /// handles taken by add_ble_implementation and set_progress_delegate. It returns a fresh owned
    /// pointer that must eventually reach uniffi_intershare_sdk_fn_free_internaldiscovery.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_constructor_internaldiscovery_new(RustBuffer @delegate,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Ownership of the implementation handle passes to the native side, which may call back with
    /// it after this call returns. The managed object behind the handle must remain reachable until
    /// the free slot of its vtable is invoked for that handle.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internaldiscovery_add_ble_implementation(IntPtr ptr,
    ulong implementation,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// device arrives serialized. The RustBuffer is consumed by the call, as with every RustBuffer
    /// argument in this class.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internaldiscovery_add_discovered_device(IntPtr ptr,
    RustBuffer device,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_internaldiscovery_get_devices(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Takes two RustBuffer arguments in the order data, then bleUuid. Because both have the same
    /// type, swapping them still compiles, so the caller alone keeps the order correct.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internaldiscovery_parse_discovery_message(IntPtr ptr,
    RustBuffer data,RustBuffer bleUuid,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// deviceId is serialized into a RustBuffer. This is the counterpart to add_discovered_device,
    /// which takes a whole serialized device instead of an id.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internaldiscovery_remove_discovered_device(IntPtr ptr,
    RustBuffer deviceId,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// On discovery, start and stop are synchronous calls that report through the status. The
    /// server's start and stop, further down, instead return future handles.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internaldiscovery_start(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internaldiscovery_stop(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Server pointers follow the same clone and free ownership pair as the other object types.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_clone_internalnearbyserver(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_free_internalnearbyserver(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Takes three RustBuffer arguments in the order myDevice, fileStorage, delegate. As with
    /// parse_discovery_message, the compiler cannot catch a swapped order. The returned pointer is
    /// owned by the caller.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_constructor_internalnearbyserver_new(RustBuffer myDevice,RustBuffer fileStorage,RustBuffer @delegate,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The Bluetooth implementation and the L2CAP client in the next declaration are both handed
    /// over as ulong callback handles. They share the ownership rule described for
    /// add_ble_implementation.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internalnearbyserver_add_bluetooth_implementation(IntPtr ptr,
    ulong implementation,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internalnearbyserver_add_l2_cap_client(IntPtr ptr,
    ulong @delegate,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// newDevice is serialized into a RustBuffer and consumed by the call.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internalnearbyserver_change_device(IntPtr ptr,
    RustBuffer newDevice,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// This is the first of the server's asynchronous entry points: it takes no status argument and
    /// returns a future handle. The result must be fetched through the rust_future complete
    /// function whose family matches the method's declared return type, and the handle freed
    /// afterwards.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_get_advertisement_data(IntPtr ptr
    );
    /// <summary>
    /// get_current_ip and get_device_name are synchronous. Each returns a RustBuffer owned by the
    /// caller, valid only when the status reports success.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_internalnearbyserver_get_current_ip(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_method_internalnearbyserver_get_device_name(IntPtr ptr,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// nativeStreamHandle crosses as a ulong, like the other callback handles passed into the
    /// native side.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internalnearbyserver_handle_incoming_connection(IntPtr ptr,
    ulong nativeStreamHandle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The link is serialized into a RustBuffer. The result comes back as a future handle, not as a
    /// value.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_request_download(IntPtr ptr,RustBuffer link
    );
    /// <summary>
    /// restart_server takes only the object pointer and returns a future handle. Any failure
    /// surfaces only when the future is completed.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_restart_server(IntPtr ptr
    );
    /// <summary>
    /// The BLE details here and the TCP details in the next declaration are each serialized into
    /// one RustBuffer and consumed by the call.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internalnearbyserver_set_bluetooth_le_details(IntPtr ptr,
    RustBuffer bleInfo,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_method_internalnearbyserver_set_tcp_details(IntPtr ptr,
    RustBuffer tcpInfo,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The arguments arrive in the order filePaths (serialized), allowConvenienceShare (a boolean
    /// as sbyte), progressDelegate (serialized). The call returns a future handle whose completion
    /// carries the result or error.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_share_files(IntPtr ptr,RustBuffer filePaths,sbyte allowConvenienceShare,RustBuffer progressDelegate
    );
    /// <summary>
    /// Same shape as share_files without the progress delegate: the text is serialized and the flag
    /// is passed as sbyte.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_share_text(IntPtr ptr,RustBuffer text,sbyte allowConvenienceShare
    );
    /// <summary>
    /// Starting and stopping the server are asynchronous. The caller has to drive the returned
    /// future to completion before the outcome is known.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_start(IntPtr ptr
    );
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_method_internalnearbyserver_stop(IntPtr ptr
    );
    /// <summary>
    /// Each init_callback_vtable function receives a table of function pointers by ref, one table
    /// per callback interface. Those pointers come from managed delegates. Because the garbage
    /// collector does not track native copies, the delegates must stay referenced from managed code
    /// for as long as native code may call them.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_sendprogressdelegate(ref UniffiVTableCallbackInterfaceSendProgressDelegate vtable
    );
    /// <summary>
    /// The table types passed to these ten init functions are declared at the end of this class.
    /// There is one init function per callback interface, matching the ten Register calls in the
    /// static constructor in count.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_blediscoveryimplementationdelegate(ref UniffiVTableCallbackInterfaceBleDiscoveryImplementationDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_bleserverimplementationdelegate(ref UniffiVTableCallbackInterfaceBleServerImplementationDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_devicelistupdatedelegate(ref UniffiVTableCallbackInterfaceDeviceListUpdateDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_l2capdelegate(ref UniffiVTableCallbackInterfaceL2CapDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_nativestreamdelegate(ref UniffiVTableCallbackInterfaceNativeStreamDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_nearbyconnectiondelegate(ref UniffiVTableCallbackInterfaceNearbyConnectionDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_nearbyinstantreceivedelegate(ref UniffiVTableCallbackInterfaceNearbyInstantReceiveDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_receiveprogressdelegate(ref UniffiVTableCallbackInterfaceReceiveProgressDelegate vtable
    );
    [DllImport("intershare_sdk")]
    public static extern void uniffi_intershare_sdk_fn_init_callback_vtable_shareprogressdelegate(ref UniffiVTableCallbackInterfaceShareProgressDelegate vtable
    );
    /// <summary>
    /// These module-level functions take no object pointer, only the status argument. Each returns
    /// its value serialized in a RustBuffer that the caller owns.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_func_get_ble_discovery_characteristic_uuid(
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_func_get_ble_service_uuid(
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_func_get_log_file_path_str(
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A module-level asynchronous function: connectionId is serialized, nativeStream is a ulong
    /// callback handle, and the return value is a future handle.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern IntPtr uniffi_intershare_sdk_fn_func_handle_incoming_l2cap_connection(RustBuffer connectionId,
    ulong nativeStream
    );
    /// <summary>
    /// The device is serialized going in, and the answer comes back serialized in a RustBuffer.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer uniffi_intershare_sdk_fn_func_is_compatible(RustBuffer device,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Allocates a buffer of the requested size that is owned by the native allocator. It must be
    /// released through ffi_intershare_sdk_rustbuffer_free or handed to a call that consumes it.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer ffi_intershare_sdk_rustbuffer_alloc(ulong size,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Copies the bytes described by the ForeignBytes into a new native buffer. The managed memory
    /// it points at only has to stay fixed for the duration of this call.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer ffi_intershare_sdk_rustbuffer_from_bytes(ForeignBytes bytes,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Returns a buffer to the native allocator. Each buffer the native side hands over is released
    /// exactly once, either here or by passing it as an argument that consumes it.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rustbuffer_free(RustBuffer buf,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// May return a different buffer than the one passed in. Only the returned value is valid
    /// afterwards; the argument must not be used or freed again.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern RustBuffer ffi_intershare_sdk_rustbuffer_reserve(RustBuffer buf,ulong additional,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Each family of four functions serves one lowered result type: poll, cancel, free, complete.
    /// poll registers a continuation callback and callbackData, and the native side invokes the
    /// callback when the future may have progressed. The callback's poll result tells the caller
    /// whether to poll again or to call complete.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_u8(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    /// <summary>
    /// Asks the future to stop. The handle still has to go through the free function of the same
    /// family afterwards.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_u8(IntPtr handle
    );
    /// <summary>
    /// Releases the future handle. After this, no poll, cancel or complete may use it.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_u8(IntPtr handle
    );
    /// <summary>
    /// Returns the finished value and fills the status. It is called once per handle, after the
    /// continuation has reported readiness and before free.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern byte ffi_intershare_sdk_rust_future_complete_u8(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The i8 family mirrors u8 except that complete returns sbyte. A handle must only be used with
    /// the family matching the declared return type of the call that produced it.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_i8(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_i8(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_i8(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern sbyte ffi_intershare_sdk_rust_future_complete_i8(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The 16-bit, 32-bit and 64-bit integer families follow the same four-step pattern. They
    /// differ only in the C# type complete returns.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_u16(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_u16(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_u16(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern ushort ffi_intershare_sdk_rust_future_complete_u16(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_i16(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_i16(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_i16(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern short ffi_intershare_sdk_rust_future_complete_i16(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_u32(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_u32(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_u32(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern uint ffi_intershare_sdk_rust_future_complete_u32(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_i32(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_i32(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_i32(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern int ffi_intershare_sdk_rust_future_complete_i32(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_u64(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_u64(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_u64(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern ulong ffi_intershare_sdk_rust_future_complete_u64(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_i64(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_i64(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_i64(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern long ffi_intershare_sdk_rust_future_complete_i64(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The f32 and f64 families return float and double from complete. Otherwise they follow the
    /// same pattern.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_f32(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_f32(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_f32(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern float ffi_intershare_sdk_rust_future_complete_f32(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_f64(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_f64(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_f64(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern double ffi_intershare_sdk_rust_future_complete_f64(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// In the pointer family, complete returns an IntPtr. This is the family for asynchronous calls
    /// whose declared result crosses the boundary as a pointer.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_pointer(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_pointer(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_pointer(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern IntPtr ffi_intershare_sdk_rust_future_complete_pointer(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// In the rust_buffer family, complete returns a serialized result. Ownership of that buffer
    /// passes to the caller, just as with the synchronous RustBuffer-returning methods.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_rust_buffer(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_rust_buffer(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_rust_buffer(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern RustBuffer ffi_intershare_sdk_rust_future_complete_rust_buffer(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// In the void family, complete returns nothing, so the status is its only output and still has
    /// to be checked to learn whether the asynchronous call failed.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_poll_void(IntPtr handle,
    IntPtr callback,
    IntPtr callbackData
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_cancel_void(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_free_void(IntPtr handle
    );
    [DllImport("intershare_sdk")]
    public static extern void ffi_intershare_sdk_rust_future_complete_void(IntPtr handle,
    ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Each checksum export takes no arguments and no status and returns a ushort that
    /// uniffiCheckApiChecksums compares against a fixed constant. If the export is absent, the call
    /// throws an EntryPointNotFoundException instead of returning.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_func_get_ble_discovery_characteristic_uuid(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_func_get_ble_service_uuid(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_func_get_log_file_path_str(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_func_handle_incoming_l2cap_connection(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_func_is_compatible(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_sharestore_generate_link(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_sharestore_generate_qr_code(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_sharestore_send_to(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_accept(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_cancel(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_decline(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_get_clipboard_intent(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_get_file_transfer_intent(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_get_intent_type(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_get_sender(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_is_link(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_set_progress_delegate(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_connectionrequest_update_progress(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_add_ble_implementation(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_add_discovered_device(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_get_devices(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_parse_discovery_message(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_remove_discovered_device(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_start(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internaldiscovery_stop(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_add_bluetooth_implementation(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_add_l2_cap_client(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_change_device(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_advertisement_data(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_current_ip(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_device_name(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_handle_incoming_connection(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_request_download(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_restart_server(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_set_bluetooth_le_details(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_set_tcp_details(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_share_files(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_share_text(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_start(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_internalnearbyserver_stop(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_constructor_internaldiscovery_new(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_constructor_internalnearbyserver_new(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_sendprogressdelegate_progress_changed(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_blediscoveryimplementationdelegate_start_scanning(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_blediscoveryimplementationdelegate_stop_scanning(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_bleserverimplementationdelegate_start_server(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_bleserverimplementationdelegate_stop_server(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_devicelistupdatedelegate_device_added(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_devicelistupdatedelegate_device_removed(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_l2capdelegate_open_l2cap_connection(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_nativestreamdelegate_read(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_nativestreamdelegate_write(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_nativestreamdelegate_flush(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_nativestreamdelegate_disconnect(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_nearbyconnectiondelegate_received_connection_request(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_nearbyinstantreceivedelegate_requested_instant_file_receive(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_receiveprogressdelegate_progress_changed(
    );
    [DllImport("intershare_sdk")]
    public static extern ushort uniffi_intershare_sdk_checksum_method_shareprogressdelegate_progress_changed(
    );
    /// <summary>
    /// Returns the contract version as a uint. uniffiCheckContractApiVersion reads it before any
    /// checksum.
    /// </summary>
    [DllImport("intershare_sdk")]
    public static extern uint ffi_intershare_sdk_uniffi_contract_version(
    );
    
    /// <summary>
    /// The runtime runs this once, before the first access to any static member of the class. The
    /// version is checked first, so a library built for a different contract is rejected before its
    /// checksum exports are called.
    /// </summary>
    static _UniFFILib() {
        uniffiCheckContractApiVersion();
        uniffiCheckApiChecksums();
        // The Register calls come after both checks, so no callback interface is registered unless
        // the version and every checksum matched.
        UniffiCallbackInterfaceBleDiscoveryImplementationDelegate.Register();
        UniffiCallbackInterfaceBleServerImplementationDelegate.Register();
        UniffiCallbackInterfaceDeviceListUpdateDelegate.Register();
        UniffiCallbackInterfaceL2CapDelegate.Register();
        UniffiCallbackInterfaceNativeStreamDelegate.Register();
        UniffiCallbackInterfaceNearbyConnectionDelegate.Register();
        UniffiCallbackInterfaceNearbyInstantReceiveDelegate.Register();
        UniffiCallbackInterfaceReceiveProgressDelegate.Register();
        UniffiCallbackInterfaceSendProgressDelegate.Register();
        UniffiCallbackInterfaceShareProgressDelegate.Register();
        
    }

    /// <summary>
    /// Reads one uint from the library and compares it with 26; any other value throws. For
    /// example, a library returning 25 produces a message ending in "expected version `26`, library
    /// returned `25`".
    /// </summary>
    private static void uniffiCheckContractApiVersion() {
        var scaffolding_contract_version = ffi_intershare_sdk_uniffi_contract_version();
        if (26U != scaffolding_contract_version) {
            throw new UniffiContractVersionException($"InterShareSdk: uniffi bindings expected version `26`, library returned `{scaffolding_contract_version}`");
        }
    }

    /// <summary>
    /// Calls each checksum export in turn and compares the result with a constant. The first
    /// mismatch throws and the remaining checks do not run, so the message names only the first
    /// function that differs. The set covers module functions, object methods, constructors and
    /// callback-interface methods. The clone, free, rustbuffer, rust_future and
    /// init_callback_vtable entry points have no checksum here.
    /// </summary>
    private static void uniffiCheckApiChecksums() {

        // One local is reused for every check. The ushort widens to int for the comparison, and
        // every constant below fits in the ushort range 0 to 65535.
        var checksum = uniffi_intershare_sdk_checksum_func_get_ble_discovery_characteristic_uuid();
        if (checksum != 41174) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_func_get_ble_discovery_characteristic_uuid` checksum `41174`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_func_get_ble_service_uuid();
        if (checksum != 559) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_func_get_ble_service_uuid` checksum `559`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_func_get_log_file_path_str();
        if (checksum != 8890) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_func_get_log_file_path_str` checksum `8890`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_func_handle_incoming_l2cap_connection();
        if (checksum != 31719) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_func_handle_incoming_l2cap_connection` checksum `31719`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_func_is_compatible();
        if (checksum != 556) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_func_is_compatible` checksum `556`, library returned `{checksum}`");
        }
        // From here the checks cover object methods, grouped by object type in the same order as
        // the extern declarations above.
        checksum = uniffi_intershare_sdk_checksum_method_sharestore_generate_link();
        if (checksum != 64960) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_sharestore_generate_link` checksum `64960`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_sharestore_generate_qr_code();
        if (checksum != 5886) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_sharestore_generate_qr_code` checksum `5886`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_sharestore_send_to();
        if (checksum != 8676) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_sharestore_send_to` checksum `8676`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_accept();
        if (checksum != 46730) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_accept` checksum `46730`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_cancel();
        if (checksum != 56275) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_cancel` checksum `56275`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_decline();
        if (checksum != 58832) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_decline` checksum `58832`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_get_clipboard_intent();
        if (checksum != 18496) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_get_clipboard_intent` checksum `18496`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_get_file_transfer_intent();
        if (checksum != 5345) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_get_file_transfer_intent` checksum `5345`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_get_intent_type();
        if (checksum != 2989) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_get_intent_type` checksum `2989`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_get_sender();
        if (checksum != 48559) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_get_sender` checksum `48559`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_is_link();
        if (checksum != 12597) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_is_link` checksum `12597`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_set_progress_delegate();
        if (checksum != 13934) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_set_progress_delegate` checksum `13934`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_connectionrequest_update_progress();
        if (checksum != 27929) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_connectionrequest_update_progress` checksum `27929`, library returned `{checksum}`");
        }
        // Discovery method checks follow, then the server methods from
        // add_bluetooth_implementation through stop.
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_add_ble_implementation();
        if (checksum != 59819) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_add_ble_implementation` checksum `59819`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_add_discovered_device();
        if (checksum != 37791) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_add_discovered_device` checksum `37791`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_get_devices();
        if (checksum != 48460) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_get_devices` checksum `48460`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_parse_discovery_message();
        if (checksum != 14241) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_parse_discovery_message` checksum `14241`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_remove_discovered_device();
        if (checksum != 12235) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_remove_discovered_device` checksum `12235`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_start();
        if (checksum != 23215) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_start` checksum `23215`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internaldiscovery_stop();
        if (checksum != 40747) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internaldiscovery_stop` checksum `40747`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_add_bluetooth_implementation();
        if (checksum != 49906) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_add_bluetooth_implementation` checksum `49906`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_add_l2_cap_client();
        if (checksum != 5582) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_add_l2_cap_client` checksum `5582`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_change_device();
        if (checksum != 58267) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_change_device` checksum `58267`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_advertisement_data();
        if (checksum != 38682) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_advertisement_data` checksum `38682`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_current_ip();
        if (checksum != 14506) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_current_ip` checksum `14506`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_device_name();
        if (checksum != 3575) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_get_device_name` checksum `3575`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_handle_incoming_connection();
        if (checksum != 3472) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_handle_incoming_connection` checksum `3472`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_request_download();
        if (checksum != 30179) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_request_download` checksum `30179`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_restart_server();
        if (checksum != 27750) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_restart_server` checksum `27750`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_set_bluetooth_le_details();
        if (checksum != 26840) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_set_bluetooth_le_details` checksum `26840`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_set_tcp_details();
        if (checksum != 26689) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_set_tcp_details` checksum `26689`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_share_files();
        if (checksum != 46177) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_share_files` checksum `46177`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_share_text();
        if (checksum != 58097) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_share_text` checksum `58097`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_start();
        if (checksum != 22669) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_start` checksum `22669`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_internalnearbyserver_stop();
        if (checksum != 61145) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_internalnearbyserver_stop` checksum `61145`, library returned `{checksum}`");
        }
        // The two constructors are checked separately from their object's methods, under their own
        // checksum exports.
        checksum = uniffi_intershare_sdk_checksum_constructor_internaldiscovery_new();
        if (checksum != 23617) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_constructor_internaldiscovery_new` checksum `23617`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_constructor_internalnearbyserver_new();
        if (checksum != 19836) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_constructor_internalnearbyserver_new` checksum `19836`, library returned `{checksum}`");
        }
        // The remaining checks cover callback-interface methods. A mismatch here means the native
        // side expects a different signature for the delegates and vtables declared below.
        checksum = uniffi_intershare_sdk_checksum_method_sendprogressdelegate_progress_changed();
        if (checksum != 8737) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_sendprogressdelegate_progress_changed` checksum `8737`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_blediscoveryimplementationdelegate_start_scanning();
        if (checksum != 21660) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_blediscoveryimplementationdelegate_start_scanning` checksum `21660`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_blediscoveryimplementationdelegate_stop_scanning();
        if (checksum != 45974) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_blediscoveryimplementationdelegate_stop_scanning` checksum `45974`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_bleserverimplementationdelegate_start_server();
        if (checksum != 55538) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_bleserverimplementationdelegate_start_server` checksum `55538`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_bleserverimplementationdelegate_stop_server();
        if (checksum != 27900) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_bleserverimplementationdelegate_stop_server` checksum `27900`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_devicelistupdatedelegate_device_added();
        if (checksum != 23168) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_devicelistupdatedelegate_device_added` checksum `23168`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_devicelistupdatedelegate_device_removed();
        if (checksum != 11370) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_devicelistupdatedelegate_device_removed` checksum `11370`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_l2capdelegate_open_l2cap_connection();
        if (checksum != 35884) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_l2capdelegate_open_l2cap_connection` checksum `35884`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_nativestreamdelegate_read();
        if (checksum != 15627) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_nativestreamdelegate_read` checksum `15627`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_nativestreamdelegate_write();
        if (checksum != 32491) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_nativestreamdelegate_write` checksum `32491`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_nativestreamdelegate_flush();
        if (checksum != 65506) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_nativestreamdelegate_flush` checksum `65506`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_nativestreamdelegate_disconnect();
        if (checksum != 27809) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_nativestreamdelegate_disconnect` checksum `27809`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_nearbyconnectiondelegate_received_connection_request();
        if (checksum != 38378) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_nearbyconnectiondelegate_received_connection_request` checksum `38378`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_nearbyinstantreceivedelegate_requested_instant_file_receive();
        if (checksum != 55638) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_nearbyinstantreceivedelegate_requested_instant_file_receive` checksum `55638`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_receiveprogressdelegate_progress_changed();
        if (checksum != 42587) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_receiveprogressdelegate_progress_changed` checksum `42587`, library returned `{checksum}`");
        }
        checksum = uniffi_intershare_sdk_checksum_method_shareprogressdelegate_progress_changed();
        if (checksum != 32927) {
            throw new UniffiContractChecksumException($"InterShareSdk: uniffi bindings expected function `uniffi_intershare_sdk_checksum_method_shareprogressdelegate_progress_changed` checksum `32927`, library returned `{checksum}`");
        }
    }

    
    /// <summary>
    /// Delegates of this kind are what native code calls through the vtable slots, using the C
    /// calling convention. uniffiHandle is the ulong handle that was passed into the native side
    /// earlier. uniffiOutReturn is a plain IntPtr for methods that return nothing. An exception
    /// escaping into native code is not caught there, so failures are reported by filling the ref
    /// status instead.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceBleDiscoveryImplementationDelegateMethod0(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// This is the second method of the same interface. Its vtable has two method slots plus
    /// uniffiFree, matching the two delegate types numbered 0 and 1.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceBleDiscoveryImplementationDelegateMethod1(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// The server implementation interface has the same two-method, no-argument shape as the
    /// discovery interface above.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceBleServerImplementationDelegateMethod0(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceBleServerImplementationDelegateMethod1(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// value arrives serialized in a RustBuffer. Ownership of that buffer passes to the managed
    /// implementation.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceDeviceListUpdateDelegateMethod0(ulong uniffiHandle,RustBuffer value, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// deviceId arrives serialized in a RustBuffer, with the same ownership rule as value in the
    /// method above.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceDeviceListUpdateDelegateMethod1(ulong uniffiHandle,RustBuffer deviceId, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// Every vtable's uniffiFree slot holds a function of this shape. The native side calls it with
    /// a handle it no longer needs, and after that call the number must not resolve to the managed
    /// object any more.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceFree(ulong handle);
    
    /// <summary>
    /// connectionId and peripheralUuid arrive serialized, while psm arrives as a plain uint. No
    /// result is returned beyond the status.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceL2CapDelegateMethod0(ulong uniffiHandle,RustBuffer connectionId,RustBuffer peripheralUuid,uint psm, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// This is the only callback here that returns a RustBuffer: the result is written through the
    /// ref parameter and ownership passes to the native caller. bufferLength arrives as a ulong.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceNativeStreamDelegateMethod0(ulong uniffiHandle,ulong bufferLength, ref RustBuffer uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// data arrives serialized, and a ulong result is written back through the ref parameter.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceNativeStreamDelegateMethod1(ulong uniffiHandle,RustBuffer data, ref ulong uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// Method2 and Method3 share one shape: nothing besides the handle goes in, and nothing but the
    /// status comes back.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceNativeStreamDelegateMethod2(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceNativeStreamDelegateMethod3(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// request arrives as a raw object pointer rather than as serialized bytes, unlike the other
    /// callback arguments in this class.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceNearbyConnectionDelegateMethod0(ulong uniffiHandle, IntPtr request, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// device and requestId arrive serialized. The answer is a boolean written back as sbyte
    /// through the ref parameter.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceNearbyInstantReceiveDelegateMethod0(ulong uniffiHandle,RustBuffer device,RustBuffer requestId, ref sbyte uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    /// <summary>
    /// The receive, send and share progress callbacks have identical signatures. They are told
    /// apart only by the vtable slot they are installed in.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceReceiveProgressDelegateMethod0(ulong uniffiHandle,RustBuffer progress, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceSendProgressDelegateMethod0(ulong uniffiHandle,RustBuffer progress, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceShareProgressDelegateMethod0(ulong uniffiHandle,RustBuffer progress, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err
    );
    

    
    /// <summary>
    /// Pairs a handle with a function pointer. The native side passes the handle to that free
    /// function when it is finished with the future.
    /// </summary>
    public struct UniffiForeignFuture
    {
        public ulong handle;
        public IntPtr free;
    }

    /// <summary>
    /// Fields of this record are laid out in declaration order, which is the default for C#
    /// structs: the result first, then the status. Every result record below keeps the same order.
    /// </summary>
    public struct UniffiForeignFutureStructU8
    {
        public byte returnValue;
        public UniffiRustCallStatus callStatus;
    }

    /// <summary>
    /// callbackData identifies the waiting native future. The result record is passed by value, so
    /// the callee receives a copy of the value and the status.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU8(ulong callbackData, UniffiForeignFutureStructU8 result);

    public struct UniffiForeignFutureStructI8
    {
        public sbyte returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI8(ulong callbackData, UniffiForeignFutureStructI8 result);

    public struct UniffiForeignFutureStructU16
    {
        public ushort returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU16(ulong callbackData, UniffiForeignFutureStructU16 result);

    public struct UniffiForeignFutureStructI16
    {
        public short returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI16(ulong callbackData, UniffiForeignFutureStructI16 result);

    public struct UniffiForeignFutureStructU32
    {
        public uint returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU32(ulong callbackData, UniffiForeignFutureStructU32 result);

    public struct UniffiForeignFutureStructI32
    {
        public int returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI32(ulong callbackData, UniffiForeignFutureStructI32 result);

    public struct UniffiForeignFutureStructU64
    {
        public ulong returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU64(ulong callbackData, UniffiForeignFutureStructU64 result);

    public struct UniffiForeignFutureStructI64
    {
        public long returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI64(ulong callbackData, UniffiForeignFutureStructI64 result);

    public struct UniffiForeignFutureStructF32
    {
        public float returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteF32(ulong callbackData, UniffiForeignFutureStructF32 result);

    public struct UniffiForeignFutureStructF64
    {
        public double returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteF64(ulong callbackData, UniffiForeignFutureStructF64 result);

    /// <summary>
    /// nint has the width of a native pointer, which makes this record's layout match a
    /// pointer-sized result on both 32-bit and 64-bit processes.
    /// </summary>
    public struct UniffiForeignFutureStructPointer
    {
        public nint returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompletePointer(ulong callbackData, UniffiForeignFutureStructPointer result);

    /// <summary>
    /// The serialized result buffer travels inside the record. Whoever receives the record takes
    /// ownership of that buffer.
    /// </summary>
    public struct UniffiForeignFutureStructRustBuffer
    {
        public RustBuffer returnValue;
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteRustBuffer(ulong callbackData, UniffiForeignFutureStructRustBuffer result);

    /// <summary>
    /// This record has no return value field. The status is the whole outcome.
    /// </summary>
    public struct UniffiForeignFutureStructVoid
    {
        public UniffiRustCallStatus callStatus;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteVoid(ulong callbackData, UniffiForeignFutureStructVoid result);

    /// <summary>
    /// Same shape as UniffiCallbackInterfaceFree: one ulong handle in, nothing out.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureFree(ulong handle);

    /// <summary>
    /// Receives the data value that was registered with a rust_future poll call, together with a
    /// poll result code that decides whether the caller polls again or calls complete.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiRustFutureContinuationCallback(UInt64 data, sbyte pollResult);

    /// <summary>
    /// Sequential layout fixes the field order to match the native table: one slot per callback
    /// method, then uniffiFree last. Each slot is an IntPtr, so nothing checks that it holds a
    /// pointer from the matching delegate type. Reordering fields would make native code call the
    /// wrong function.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceBleDiscoveryImplementationDelegate
    {
        public IntPtr startScanning;
    public IntPtr stopScanning;
        /// <summary>
        /// This slot holds a pointer from a UniffiCallbackInterfaceFree delegate. It is called when
        /// the native side releases a handle of this interface.
        /// </summary>
        public IntPtr uniffiFree;
    }
    
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceBleServerImplementationDelegate
    {
        public IntPtr startServer;
    public IntPtr stopServer;
        public IntPtr uniffiFree;
    }
    
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceDeviceListUpdateDelegate
    {
        public IntPtr deviceAdded;
    public IntPtr deviceRemoved;
        public IntPtr uniffiFree;
    }
    
    /// <summary>
    /// This table has a single method slot, for the L2CAP open call, followed by uniffiFree.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceL2CapDelegate
    {
        public IntPtr openL2capConnection;
        public IntPtr uniffiFree;
    }
    
    /// <summary>
    /// With four method slots, this table has more than any other here. Its five IntPtr fields must
    /// stay in this order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceNativeStreamDelegate
    {
        public IntPtr read;
    public IntPtr write;
    public IntPtr flush;
    public IntPtr disconnect;
        public IntPtr uniffiFree;
    }
    
    /// <summary>
    /// This table has one method slot and uniffiFree. The connection request it receives arrives as
    /// a pointer, as the Method0 delegate for this interface shows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceNearbyConnectionDelegate
    {
        public IntPtr receivedConnectionRequest;
        public IntPtr uniffiFree;
    }
    
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceNearbyInstantReceiveDelegate
    {
        public IntPtr requestedInstantFileReceive;
        public IntPtr uniffiFree;
    }
    
    /// <summary>
    /// The three progress tables have identical layouts. Each must still be passed to its own
    /// init_callback_vtable function, because the native side keeps one table per interface.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceReceiveProgressDelegate
    {
        public IntPtr progressChanged;
        public IntPtr uniffiFree;
    }
    
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceSendProgressDelegate
    {
        public IntPtr progressChanged;
        public IntPtr uniffiFree;
    }
    
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceShareProgressDelegate
    {
        public IntPtr progressChanged;
        public IntPtr uniffiFree;
    }
}
}
