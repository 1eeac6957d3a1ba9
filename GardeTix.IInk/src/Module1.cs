/*
 * Bridges managed code to a native ink library: it declares the library's native exports, supplies
 * managed versions of native container, string and shared-handle helpers that work on raw memory
 * at fixed 4-byte offsets, and keeps the module's load and unload state. The memory helpers assume
 * 32-bit pointers, because every pointer is stored and read as an int, and buffers below 4096
 * bytes come from the plain native allocator while larger ones go through AllocateAligned.
 * Per-user settings live under a registry key and a local data folder, both named after the entry
 * assembly. Loading runs through InitializeLanguageSupport, which counts a user, runs the stages
 * and, on any failure, undoes that count with CleanupAfterFailure and rethrows with the message
 * currently held in a GC handle. Unloading runs OnDomainUnload at most once per load, and the last
 * user also tears down the default-domain state.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Reflection;
using Microsoft.Win32;
using System.Threading.Tasks;
using System.Net.Http;
using System.Threading;
using GardeTix.Certificate;

internal unsafe partial class Module1
{
	/// <summary>
	/// Each static field here carries FixedAddressValueType, so its storage stays at one address
	/// for its whole lifetime and native code can keep pointers to it. The four Progress fields are
	/// set back to too_early by the Reset*StageProgress methods.
	/// </summary>
	[FixedAddressValueType]
	internal static d.Progress firstStageProgress;
	/// <summary>
	/// Works as a once-only latch: OnDomainUnload swaps in 1 with Interlocked.Exchange and goes on
	/// only if the previous value was 0. ResetUnloadStarted sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadStarted;
	[FixedAddressValueType]
	internal static d.Progress secondStageProgress;
	/// <summary>
	/// OnDomainUnload does nothing while this is 0, so an unload event that arrives before
	/// initialization has finished skips the exit callbacks.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;
	[FixedAddressValueType]
	internal static d.Progress thirdStageProgress;
	[FixedAddressValueType]
	internal static bool defaultDomainFlag;
	[FixedAddressValueType]
	internal static d.Progress fourthStageProgress;
	/// <summary>
	/// The end pointer of the app-domain exit list. _initatexit_app_domain starts it equal to the
	/// begin pointer, which marks an empty list. Both values are stored in the encoded form that
	/// EncodePointer returns.
	/// </summary>
	[FixedAddressValueType]
	internal static void* __onexitend_app_domain;
	/// <summary>
	/// Holds the raw value of a GCHandle. Null means no domain object exists, and GetDomainHandle
	/// returns null instead of wrapping a handle.
	/// </summary>
	[FixedAddressValueType]
	internal static void* domainHandle;
	/// <summary>
	/// Counts the outstanding AddDomainReference calls. It restarts at 0 whenever a new domain
	/// handle is created, and ReleaseDomainReference frees the handle when the count falls back to
	/// 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainReferenceCount;
	/// <summary>
	/// The capacity of the exit list in slots. _initatexit_app_domain sets it to 32 for a 128-byte
	/// block, which is 128 / 32 = 4 bytes per slot, one 32-bit pointer each.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	[FixedAddressValueType]
	internal static void* __onexitbegin_app_domain;

	/// <summary>
	/// Only the value returned by EncodePointer can be turned back into the original pointer, so
	/// the exit-list begin and end pointers must go through DecodePointer before they are
	/// dereferenced.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void* DecodePointer(void* _Ptr);
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void* EncodePointer(void* _Ptr);
	/// <summary>
	/// The ThisCall imports pass the native object in p0 as the implicit instance pointer, so p0
	/// must point at a live object of the matching native type. The U1 return marshaling reads a
	/// one-byte native bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IosGood(std.ios_base* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int IosFlags(std.ios_base* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern long IosWidth(std.ios_base* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern long IosWidth(std.ios_base* p0, long p1);
	/// <summary>
	/// The Destroy* imports tear down objects in storage the caller provides and do not free that
	/// storage. DestroyStreamBase pairs DestroyStream with DestroyIos on the same address.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestroyStream(std.bp* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestroyStreamBuffer(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestroyIos(std.bs* p0);
	/// <summary>
	/// The Construct* imports build an object in the storage passed as p0, so the caller owns that
	/// memory and must later call the matching Destroy* on it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.bp* ConstructStream(std.bp* p0, std.br* p1, int p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferGetEnd(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void StreamBufferSetPut(std.br* p0, sbyte* p1, sbyte* p2, sbyte* p3);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferPutBase(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void StreamBufferSetGet(std.br* p0, sbyte* p1, sbyte* p2, sbyte* p3);
	/// <summary>
	/// PutBackChar calls this with -1 to move the read position back by one character before it
	/// writes the returned character.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void StreamBufferBumpGet(std.br* p0, int p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferPutPointer(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferPutEnd(std.br* p0);
	/// <summary>
	/// PutBackChar uses this together with StreamBufferGetBegin. A null pointer, or one equal to
	/// the begin pointer, means there is no earlier character to step back to.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferGetPointer(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferGetBegin(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.bs* ConstructIos(std.bs* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte IosFill(std.bs* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.br* IosBuffer(std.bs* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void IosSetState(std.bs* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.bq* ConstructLocale(std.bq* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestroyLocale(std.bq* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void StreamBufferSetPut(std.br* p0, sbyte* p1, sbyte* p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* StreamBufferNextPut(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.br* ConstructStreamBuffer(std.br* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.bq* IosGetLocale(std.bs* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int StreamBufferPutChar(std.br* p0, sbyte p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern long StreamBufferPutChars(std.br* p0, sbyte* p1, long p2);
	/// <summary>
	/// AllocateAligned calls this when the underlying allocation returns null.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int _wunlink(char* p0);
	/// <summary>
	/// The uint size and count parameters match a 32-bit size_t, so one request can cover at most
	/// uint.MaxValue bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern long _Xtime_get_ticks();
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* AllocateArray(uint p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern _iobuf* _wfopen(char* p0, char* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxDetectRethrow(void* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);
	/// <summary>
	/// CreateString uses this narrow overload with the string's stored length, and the wide
	/// overload further down takes UTF-16 text. Both return the implementation pointer that
	/// CreateString stores in the first 4 bytes of the String.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String.StringImpl* CreateStringImpl(sbyte* p0, uint p1);
	/// <summary>
	/// A sized delete. DeallocateNode passes 92 and CreateCertificateCallback passes 4, which match
	/// the byte counts their blocks were allocated with.
	/// </summary>
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void delete(void* p0, uint p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int fseek(_iobuf* p0, int p1, int p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ReleaseNativeString(sbyte* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsNativeReady();
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int fclose(_iobuf* p0);
	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the method name. Every AllocateElements
	/// overload uses it for requests from 1 to 4095 bytes, and AllocateAligned uses it for larger
	/// ones.
	/// </summary>
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* @new(uint p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);
	/// <summary>
	/// Unlike memcpy, memmove allows the source and destination ranges to overlap, which
	/// CopyElements and MoveElements depend on when they shift data inside one buffer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* memmove(void* p0, void* p1, uint p2);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* p0, uint p1);
	/// <summary>
	/// ReleaseMarshalBuffer frees its buffer with this single-argument array delete.
	/// </summary>
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_destroy(__std_exception_data* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int ftell(_iobuf* p0);
	/// <summary>
	/// ApplyTransform reads a Transform in managed code as six doubles at byte offsets 0 through
	/// 40, so these imports must share that layout.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool TransformEquals(gardetix.iink.graphics.Transform* p0, gardetix.iink.graphics.Transform* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void InitializeTransform(gardetix.iink.graphics.Transform* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void MultiplyTransform(gardetix.iink.graphics.Transform* p0, gardetix.iink.graphics.Transform* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void TranslateTransform(gardetix.iink.graphics.Transform* p0, double p1, double p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ScaleTransform(gardetix.iink.graphics.Transform* p0, double p1, double p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ScaleTransform(gardetix.iink.graphics.Transform* p0, double p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RotateTransform(gardetix.iink.graphics.Transform* p0, double p1, double p2, double p3, double p4);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RotateTransform(gardetix.iink.graphics.Transform* p0, double p1, double p2);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RotateTransform(gardetix.iink.graphics.Transform* p0, double p1, double p2, double p3);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RotateTransform(gardetix.iink.graphics.Transform* p0, double p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float roundf(float p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);
	/// <summary>
	/// The Style setters and getters each take the native Style as the instance pointer.
	/// GetChangeFlags, SetChangeFlags and ClearChangeFlags read and reset an int of flags held in
	/// that same object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void InitializeStyle(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeColor(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.Color p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.graphics.Color* GetStrokeColor(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.Color* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeWidth(gardetix.iink.graphics.Style* p0, float p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float GetStrokeWidth(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeLineCap(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.LineCap p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.graphics.LineCap GetStrokeLineCap(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeLineJoin(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.LineJoin p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.graphics.LineJoin GetStrokeLineJoin(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeMiterLimit(gardetix.iink.graphics.Style* p0, float p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float GetStrokeMiterLimit(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeDashArray(gardetix.iink.graphics.Style* p0, std.ak* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.ak* GetStrokeDashArray(gardetix.iink.graphics.Style* p0, std.ak* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetStrokeDashOffset(gardetix.iink.graphics.Style* p0, float p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float GetStrokeDashOffset(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFillColor(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.Color p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.graphics.Color* GetFillColor(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.Color* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFillRule(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.FillRule p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.graphics.FillRule GetFillRule(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFontFamily(gardetix.iink.graphics.Style* p0, gardetix.iink.String* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String* GetFontFamily(gardetix.iink.graphics.Style* p0, gardetix.iink.String* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFontLineHeight(gardetix.iink.graphics.Style* p0, float p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float GetFontLineHeight(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFontSize(gardetix.iink.graphics.Style* p0, float p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float GetFontSize(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFontStyle(gardetix.iink.graphics.Style* p0, gardetix.iink.String* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String* GetFontStyle(gardetix.iink.graphics.Style* p0, gardetix.iink.String* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFontVariant(gardetix.iink.graphics.Style* p0, gardetix.iink.String* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String* GetFontVariant(gardetix.iink.graphics.Style* p0, gardetix.iink.String* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetFontWeight(gardetix.iink.graphics.Style* p0, int p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetFontWeight(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetChangeFlags(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SetChangeFlags(gardetix.iink.graphics.Style* p0, int p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ClearChangeFlags(gardetix.iink.graphics.Style* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ApplyStyle(gardetix.iink.graphics.Style* p0, gardetix.iink.graphics.ICanvas* p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.hd* AssignCharacters(std.hd* p0, sbyte* p1, uint p2);
	/// <summary>
	/// The overloads differ only in argument count and in float or double precision. The
	/// four-argument forms compare two values in a single call.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool AreClose(double p0, double p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool AreClose(double p0, double p1, double p2, double p3);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool AreClose(float p0, float p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool AreClose(float p0, float p1, float p2, float p3);
	/// <summary>
	/// The MimeType helpers that return text write into the String passed as p0 and return a
	/// pointer to a String.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String* MimeTypeFileExtensions(gardetix.iink.String* p0, gardetix.iink.MimeType p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsTextualMimeType(gardetix.iink.MimeType p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool IsGraphicalMimeType(gardetix.iink.MimeType p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String* MimeTypeTypeName(gardetix.iink.String* p0, gardetix.iink.MimeType p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String* MimeTypeName(gardetix.iink.String* p0, gardetix.iink.MimeType p1);
	/// <summary>
	/// EntryPoint sends this char* overload to a different export than the sbyte* overload of the
	/// same C# name, so C# overload resolution picks between the narrow and the wide native
	/// functions.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CreateStringImplW", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern gardetix.iink.String.StringImpl* CreateStringImpl(char* p0, uint p1);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* _getFiberPtrId();
	/// <summary>
	/// ExitCallback calls this only when nativeInitializedByModule is set, so native runtime
	/// shutdown runs only when this module started the native runtime.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("iink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Reads the source structure as follows: the length sits at byte offset 16 and the capacity at
	/// offset 20. When the capacity is 16 or more, the first 4 bytes hold a pointer to the
	/// characters; otherwise the characters sit inline in the first 16 bytes. The new
	/// implementation pointer is written into the first 4 bytes of a, and a is returned.
	/// </summary>
	internal static gardetix.iink.String* CreateString(gardetix.iink.String* a, std.bc* str)
	{
		// The stored length is passed on explicitly, so the native side does not need to scan for
		// a terminator.
		uint num = (uint)(*(int*)((byte*)str + 16));
		sbyte* p = (sbyte*)str;
		// Example: a 3-character value has capacity 15, so p stays at str and the inline bytes are
		// used. A 20-character value has capacity 16 or more, so p is loaded from the first word.
		if (16u <= (uint)(*(int*)((byte*)str + 20)))
		{
			p = (sbyte*)(*(int*)str);
		}
		*(int*)a = (int)CreateStringImpl(p, num);
		return a;
	}

	/// <summary>
	/// Releases the implementation pointer that CreateString stored in the first 4 bytes of the
	/// same String.
	/// </summary>
	internal static void DestroyString(gardetix.iink.String* a)
	{
		ReleaseStringImpl((std.bj*)a);
	}

	/// <summary>
	/// Both the registry path and the local data folder are named after this value, so each host
	/// executable gets its own storage.
	/// </summary>
	internal static string GetApplicationName()
	{
		return Assembly.GetEntryAssembly().GetName().Name;
	}

	/// <summary>
	/// The part torn down here starts 104 bytes into a. DestroyStream and then DestroyIos both run
	/// on that one address, in that order.
	/// </summary>
	internal static void DestroyStreamBase(std.bg* a)
	{
		std.bg* stream = (std.bg*)((byte*)a + 104);
		DestroyStream(stream);
		DestroyIos((std.bs*)stream);
	}

	/// <summary>
	/// Returns 0 when the key or the value is missing. A value that exists but was not stored as a
	/// QWord comes back from GetValue as another boxed type (a DWord comes back as an int), and the
	/// (long) unboxing then throws InvalidCastException.
	/// </summary>
	internal static long ReadFirstStoredNumber(CertificateCallback* a)
	{
		object obj = ReadRegistryValue(a, "");
		if (obj != null)
		{
			return (long)obj;
		}
		return 0L;
	}

	/// <summary>
	/// Reads through the same path and with the same rules as ReadFirstStoredNumber: 0 when nothing
	/// is stored, and InvalidCastException when the stored value is not a boxed long.
	/// </summary>
	internal static long ReadSecondStoredNumber(CertificateCallback* a)
	{
		object obj = ReadRegistryValue(a, "");
		if (obj != null)
		{
			return (long)obj;
		}
		return 0L;
	}

	/// <summary>
	/// Stores the value returned by xc(a) through WriteRegistryNumber, so it is written as a QWord
	/// in the per-application key and comes back as a boxed long from ReadRegistryValue.
	/// </summary>
	internal static void StoreCurrentNumber(CertificateCallback* a)
	{
		WriteRegistryNumber(a, "s4gezc8h9q6rcqykg4zcs69ugebcxyut99mg47d9", xc(a));
	}

	/// <summary>
	/// Builds the path as LocalApplicationData, then the fixed folder named in the literal, then
	/// the entry assembly name. For an assembly named Viewer the result ends in that fixed folder
	/// followed by \Viewer. The folder is not created here.
	/// </summary>
	internal static string GetLocalDataFolder()
	{
		string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		string str = GetApplicationName();
		return string.Concat(folderPath + "\\GardeTix\\", str);
	}

	/// <summary>
	/// Returns a path relative to the hive. Every caller opens it under Registry.CurrentUser, so
	/// the values are per user.
	/// </summary>
	internal static string GetRegistryPath()
	{
		string str = GetApplicationName();
		return "Software\\GardeTix\\" + str;
	}

	/// <summary>
	/// OpenSubKey without a writable flag opens the key read-only. Null is returned when the key is
	/// missing, and GetValue also returns null when the key exists but the value does not, so
	/// callers see both cases the same way.
	/// </summary>
	internal static object ReadRegistryValue(CertificateCallback* a, string key)
	{
		string str = GetRegistryPath();
		RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(str);
		if (registryKey != null)
		{
			return registryKey.GetValue(key);
		}
		return null;
	}

	/// <summary>
	/// CreateSubKey opens the key for writing and creates it if it is missing. Flush writes the
	/// change to storage before returning instead of leaving it to a later flush.
	/// </summary>
	internal static void WriteRegistryValue(CertificateCallback* a, string key, object value, RegistryValueKind kind)
	{
		string str = GetRegistryPath();
		RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(str);
		if (registryKey != null)
		{
			registryKey.SetValue(key, value, kind);
			registryKey.Flush();
		}
	}

	/// <summary>
	/// Does the same as WriteRegistryValue with the kind fixed to String, so value is stored as
	/// text.
	/// </summary>
	internal static void WriteRegistryString(CertificateCallback* a, string key, object value)
	{
		string str = GetRegistryPath();
		RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(str);
		if (registryKey != null)
		{
			registryKey.SetValue(key, value, RegistryValueKind.String);
			registryKey.Flush();
		}
	}

	/// <summary>
	/// The kind is fixed to QWord, so value must convert to a 64-bit integer. This is the kind that
	/// the (long) unboxing in ReadFirstStoredNumber and ReadSecondStoredNumber expects.
	/// </summary>
	internal static void WriteRegistryNumber(CertificateCallback* a, string key, object value)
	{
		string str = GetRegistryPath();
		RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(str);
		if (registryKey != null)
		{
			registryKey.SetValue(key, value, RegistryValueKind.QWord);
			registryKey.Flush();
		}
	}

	/// <summary>
	/// The key is opened writable because DeleteValue needs write access. Passing false means a
	/// value that does not exist is ignored instead of raising an exception, and a missing key
	/// skips the delete altogether.
	/// </summary>
	internal static void DeleteRegistryValue(CertificateCallback* a, string key)
	{
		string str = GetRegistryPath();
		RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(str, true);
		if (registryKey != null)
		{
			registryKey.DeleteValue(key, false);
			registryKey.Flush();
		}
	}

	internal static void DestroyVector(std.aj* a)
	{
		FreeVector(a);
	}

	/// <summary>
	/// The three 4-byte slots are the first element, the end of the used range and the end of
	/// capacity, which is how AllocateVector fills them. Source slots are zeroed after the copy so
	/// only a holds the buffer and it is freed once. a and _Right must be different objects, or the
	/// zeroing would empty a as well.
	/// </summary>
	internal static std.aj* MoveVector(std.aj* a, std.aj* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return a;
	}

	internal static void DestroyVector(std.ak* a)
	{
		FreeVector(a);
	}

	/// <summary>
	/// The first 4 bytes hold the buffer pointer, which is freed with the single-argument array
	/// delete.
	/// </summary>
	internal static void ReleaseMarshalBuffer(msclr.interop.details.bk* a)
	{
		DeleteArray((void*)(*(int*)a));
	}

	/// <summary>
	/// The wide form of the same layout: 16 inline bytes hold 8 UTF-16 units, so the heap pointer
	/// in the first word is used once the capacity at offset 20 reaches 8.
	/// </summary>
	internal static char* StringData(std.ai* a)
	{
		char* p = (char*)a;
		if (8u <= (uint)(*(int*)((byte*)a + 20)))
		{
			p = (char*)(*(int*)a);
		}
		return p;
	}

	/// <summary>
	/// Returns -1 when there is no get pointer, when it is already at the start of the buffer, or
	/// when the character differs from the previous one while bit 2 of the int at offset 60 is set.
	/// On success it steps back one place, writes _Meta unless _Meta is -1, and returns _Meta, or 0
	/// for -1.
	/// </summary>
	internal static int PutBackChar(std.bn* a, int _Meta)
	{
		sbyte* p = StreamBufferGetPointer((std.br*)a);
		if (p != null && p > StreamBufferGetBegin((std.br*)a))
		{
			// Example: with "ab" read so far and _Meta equal to 'b', the previous byte matches, so
			// the call steps back, writes 'b' and returns 98. With _Meta equal to 'x' and the bit
			// set, it returns -1.
			if (-1 == _Meta || (sbyte)_Meta == *(p - 1) || (*(int*)((byte*)a + 60) & 2) == 0)
			{
				StreamBufferBumpGet((std.br*)a, -1);
				if (-1 != _Meta)
				{
					*StreamBufferGetPointer((std.br*)a) = (sbyte)_Meta;
				}
				return (_Meta == -1) ? 0 : _Meta;
			}
		}
		return -1;
	}

	/// <summary>
	/// The DestroyTrivial overloads are intentionally empty, because these types own no resources
	/// that need releasing.
	/// </summary>
	internal static void DestroyTrivial(std.bu* a)
	{
	}

	internal static void DestroyTrivial(std.bv* a)
	{
	}

	/// <summary>
	/// Returns the object's own address as the allocator pointer, since the allocator is read at
	/// offset 0 of the object.
	/// </summary>
	internal static std.bh* GetAllocator(std.ca* a)
	{
		return (std.bh*)a;
	}

	/// <summary>
	/// All three slots are cleared first, so a request for 0 (which returns false) or a throw from
	/// ThrowVectorTooLong leaves an empty vector. Elements are single bytes, so capacity equals
	/// byte count. Example: 5000 is 4096 or more, so AllocateAligned is used; the first two slots
	/// get p and the third gets p + 5000.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.aj* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > int.MaxValue)
		{
			ThrowVectorTooLong();
		}
		void* p;
		if (_Newcapacity >= 4096)
		{
			p = AllocateAligned(_Newcapacity);
		}
		else
		{
			p = @new(_Newcapacity);
		}
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.ak* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 1073741823u)
		{
			ThrowVectorTooLong();
		}
		float* p = AllocateElements((std.cb*)a, _Newcapacity);
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity * 4);
		return true;
	}

	internal static void DestroyTrivial(std.bx._Bxty* a)
	{
	}

	internal static void DestroyTrivial(std.bz._Bxty* a)
	{
	}

	/// <summary>
	/// Produces an empty inline string: length 0, capacity 15 and a zero first byte as its
	/// terminator. 15 characters plus the terminator fill the 16 inline bytes, which is why
	/// CreateString and StringData switch to the heap pointer at capacity 16.
	/// </summary>
	internal static void InitializeString(std.bc* a)
	{
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 15;
		*(sbyte*)a = 0;
	}

	/// <summary>
	/// Writes the new length and then a zero terminator at that index of whichever buffer is
	/// active. _Newsize must not exceed the capacity at offset 20, or the terminator lands outside
	/// the buffer.
	/// </summary>
	internal static void SetStringSize(std.bc* a, uint _Newsize)
	{
		*(int*)((byte*)a + 16) = (int)_Newsize;
		sbyte* p = (sbyte*)a;
		if (16u <= (uint)(*(int*)((byte*)a + 20)))
		{
			p = (sbyte*)(*(int*)a);
		}
		*(p + _Newsize) = 0;
	}

	internal static uint MaxSize(std.bc* a)
	{
		return int.MaxValue;
	}

	internal static void OrphanRange(std.aj* a, byte* _First, byte* _Last)
	{
	}

	/// <summary>
	/// Turns the count into bytes (count * 4). Counts above 2^30 - 1 would wrap, so they are raised
	/// to uint.MaxValue instead. Example: 0x40000001 &lt;&lt; 2 wraps to 4, which would allocate 4
	/// bytes for a huge request.
	/// </summary>
	internal static float* AllocateElements(std.cb* a, uint _Count)
	{
		uint num = _Count << 2;
		if (1073741823u < _Count)
		{
			num = uint.MaxValue;
		}
		// Blocks of 4096 bytes or more get 32-byte alignment from AllocateAligned. A byte count of
		// 0 returns null without allocating.
		if (num >= 4096u)
		{
			return (float*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (float*)@new(num);
		}
		return null;
	}

	/// <summary>
	/// Picks the inline or heap data of _Right, using the same 8-unit threshold as StringData, and
	/// forwards that pointer with the length at offset 16 to the pointer-and-length overload.
	/// </summary>
	internal static std.ai* AssignWideString(std.ai* a, std.ai* _Right)
	{
		char* p = (char*)_Right;
		if (8u <= (uint)(*(int*)((byte*)_Right + 20)))
		{
			p = (char*)(*(int*)_Right);
		}
		return AssignWideString(a, p, (uint)(*(int*)((byte*)_Right + 16)));
	}

	/// <summary>
	/// Maps the bits one by one. Bit 0 clear adds 4, bit 1 clear adds 2, bit 3 becomes 8 and bit 2
	/// becomes 16. Examples: mode 1 gives 2, mode 3 gives 0, and mode 4 gives 4 | 2 | 16 = 22.
	/// </summary>
	internal static int TranslateOpenMode(int _Mode)
	{
		int num = ((_Mode & 1) != 0) ? 0 : 4;
		if ((_Mode & 2) == 0)
		{
			num |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			num |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			num |= 16;
		}
		return num;
	}

	/// <summary>
	/// Blocks the calling thread until the task completes. If the task faulted or was cancelled,
	/// Wait throws an AggregateException instead of returning.
	/// </summary>
	internal static HttpResponseMessage WaitForResponse(Task<HttpResponseMessage> asyncOp)
	{
		asyncOp.Wait();
		return asyncOp.Result;
	}

	/// <summary>
	/// Blocks in the same way for a task that returns bytes. Result is read only after Wait has
	/// returned normally.
	/// </summary>
	internal static byte[] WaitForBytes(Task<byte[]> asyncOp)
	{
		asyncOp.Wait();
		return asyncOp.Result;
	}

	/// <summary>
	/// Zeroes the three slots so the vector is a valid empty vector before ConstructRange fills it
	/// from the byte range _First to _Last.
	/// </summary>
	internal static std.aj* ConstructVector(std.aj* a, byte* _First, byte* _Last, std.bh* _Al)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		ConstructRange(a, _First, _Last, default(std.forward_iterator_tag));
		return a;
	}

	/// <summary>
	/// Grows the byte capacity by half unless the request is larger. Example: capacity 10 and
	/// request 12 give 15, while request 20 gives 20. If adding half would pass int.MaxValue, the
	/// requested size is returned unchanged.
	/// </summary>
	internal static uint CalculateGrowth(std.aj* a, uint _Newsize)
	{
		uint num = (uint)(*(int*)((byte*)a + 8) - *(int*)a);
		uint num2 = num / 2;
		if (num <= int.MaxValue - num2)
		{
			uint num3 = num2 + num;
			return (num3 >= _Newsize) ? num3 : _Newsize;
		}
		return _Newsize;
	}

	internal static uint MaxSize(std.ai* a)
	{
		return 2147483646u;
	}

	internal static sbyte* StringData(std.bc* a)
	{
		sbyte* p = (sbyte*)a;
		if (16u <= (uint)(*(int*)((byte*)a + 20)))
		{
			p = (sbyte*)(*(int*)a);
		}
		return p;
	}

	/// <summary>
	/// UTF-16 elements take 2 bytes each. Counts above int.MaxValue are raised to uint.MaxValue, so
	/// the doubled size cannot wrap to a small allocation.
	/// </summary>
	internal static char* AllocateElements(std.cd* a, uint _Count)
	{
		uint num = _Count << 1;
		if (int.MaxValue < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (char*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (char*)@new(num);
		}
		return null;
	}

	/// <summary>
	/// The length is measured in bytes between the float pointers, and the returned pointer is the
	/// end of the copied data in _Dest.
	/// </summary>
	internal static float* CopyElements(float* _First, float* _Last, float* _Dest, std.cb* _Al)
	{
		uint num = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, num);
		return (float*)((byte*)_Dest + num);
	}

	/// <summary>
	/// Over-allocates by 35 bytes, returns the 32-byte aligned address inside the block, and stores
	/// the block's own start 4 bytes before that address so it can be found again when freeing. If
	/// adding 35 overflows, the request becomes uint.MaxValue so the allocator refuses it instead
	/// of returning a smaller block.
	/// </summary>
	internal static void* AllocateAligned(uint _Bytes)
	{
		uint bytes = _Bytes + 35;
		if (bytes <= _Bytes)
		{
			bytes = uint.MaxValue;
		}
		uint p = (uint)@new(bytes);
		if (p != 0)
		{
			// The mask 4294967264 is 0xFFFFFFE0, which rounds down to a multiple of 32. Example: p
			// = 0x1004 gives 0x1027 & mask = 0x1020, and p is stored at 0x101C. Rounding down
			// loses at most 31 of the 35 added bytes, so at least 4 bytes remain before ptr and
			// _Bytes still fit after it.
			void* ptr = (void*)((p + 35) & 4294967264u);
			*(int*)((byte*)ptr - 4) = (int)p;
			return ptr;
		}
		// A null block ends up here. The call is declared as not returning, so the return null
		// after it is only reached if the handler does return.
		_invalid_parameter_noinfo_noreturn();
		return null;
	}

	internal static byte* CopyElements(byte* _First, byte* _Last, byte* _Dest, std.bh* _Al)
	{
		uint num = (uint)(_Last - _First);
		memmove(_Dest, _First, num);
		return _Dest + num;
	}

	/// <summary>
	/// For raw bytes, a move is the same as a copy, so this matches CopyElements byte for byte.
	/// </summary>
	internal static byte* MoveElements(byte* _First, byte* _Last, byte* _Dest, std.bh* _Al)
	{
		uint num = (uint)(_Last - _First);
		memmove(_Dest, _First, num);
		return _Dest + num;
	}

	/// <summary>
	/// Measures the first range, walks current through the second range, and reads the first range
	/// at current + offset. It returns false at the first byte that differs. An empty first range
	/// returns true without reading anything.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool RangesEqual(byte* _First1, byte* _Last1, byte* _First2, std.bb _Pred)
	{
		int count = (int)(_Last1 - _First1);
		byte* current = _First2;
		int offset = (int)(_First1 - _First2);
		while (count != 0)
		{
			if (*(current + offset) != *current)
			{
				return false;
			}
			// Stopping when count reaches 1 keeps current from moving past the last compared byte.
			if (count == 1)
			{
				break;
			}
			count--;
			current++;
		}
		return true;
	}

	/// <summary>
	/// Applies the 2x3 affine matrix stored as six doubles: x' = m0*x + m1*y + m2 and y' = m3*x +
	/// m4*y + m5. The results are narrowed to float. Example: for the matrix [1,0,10; 0,1,20], the
	/// point (1,2) becomes (11,22).
	/// </summary>
	internal static gardetix.iink.graphics.Point* ApplyTransform(gardetix.iink.graphics.Transform* a, gardetix.iink.graphics.Point* b, float x, float y)
	{
		*(float*)b = (float)(((x * (*(double*)a)) + (*(double*)((byte*)a + 8) * y)) + *(double*)((byte*)a + 16));
		*(float*)((byte*)b + 4) = (float)(((*(double*)((byte*)a + 24) * x) + (*(double*)((byte*)a + 32) * y)) + *(double*)((byte*)a + 40));
		return b;
	}

	/// <summary>
	/// Both coordinates are read before either one is written, so the new x does not feed into the
	/// y calculation.
	/// </summary>
	internal static void ApplyTransform(gardetix.iink.graphics.Transform* a, gardetix.iink.graphics.Point* p)
	{
		float y = *(float*)((byte*)p + 4);
		float x = *(float*)p;
		*(float*)p = (float)(((x * (*(double*)a)) + (*(double*)((byte*)a + 8) * y)) + *(double*)((byte*)a + 16));
		*(float*)((byte*)p + 4) = (float)(((*(double*)((byte*)a + 24) * x) + (*(double*)((byte*)a + 32) * y)) + *(double*)((byte*)a + 40));
	}

	/// <summary>
	/// Reads the pointer at offset 4 and calls ReleaseReference only when it is non-null. An empty
	/// handle therefore costs nothing, and a pointer at that offset is released once per call. The
	/// other ReleaseSharedPointer overloads work the same way on their own types.
	/// </summary>
	internal static void ReleaseSharedPointer(std.eg* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyTrivial(std._Ref_count_base* a)
	{
	}

	/// <summary>
	/// Returns null whatever the type is, so callers find no deleter through this path.
	/// </summary>
	internal static void* GetDeleter(std._Ref_count_base* a, type_info* type)
	{
		return null;
	}

	/// <summary>
	/// The default canvas drawing callbacks are empty, so a canvas that does not override them
	/// simply ignores the drawing and offscreen blending calls.
	/// </summary>
	internal static void CanvasStartDraw(gardetix.iink.graphics.ICanvas* a, int x, int y, int width, int height)
	{
	}

	internal static void CanvasEndDraw(gardetix.iink.graphics.ICanvas* a)
	{
	}

	internal static void CanvasBlendOffscreen(gardetix.iink.graphics.ICanvas* a, uint id, float src_x, float src_y, float src_width, float src_height, float dest_x, float dest_y, float dest_width, float dest_height, gardetix.iink.graphics.Color color)
	{
	}

	internal static void ReleaseSharedPointer(std.dw* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.bf* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.dv* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyTrivial(std.dx* a)
	{
	}

	internal static void DestroyVector(std.eu* a)
	{
		FreeVector(a);
	}

	internal static void ReleaseSharedPointer(std.ev* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.ew* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.er* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyVector(std.al* a)
	{
		FreeVector(a);
	}

	internal static void ReleaseSharedPointer(std.ea* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	/// <summary>
	/// Elements are 8 bytes each. The limit 536870911 is 2^29 - 1, the largest count whose size,
	/// count * 8, fits in 32 bits. Example: 600 elements means 4800 bytes, which is 4096 or more
	/// and so goes through AllocateAligned.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.eu* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 536870911u)
		{
			ThrowVectorTooLong();
		}
		std.ev* p = AllocateElements((std.ez*)a, _Newcapacity);
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity * 8);
		return true;
	}

	internal static std.eu* AssignVector(std.eu* a, std.eu* _Right)
	{
		// Skips assigning a vector to itself, so AssignRange never replaces a's contents with a
		// range that is a's own storage.
		if (a != _Right)
		{
			AssignRange(a, (std.ev*)(*(int*)_Right), (std.ev*)(*(int*)((byte*)_Right + 4)), default(std.forward_iterator_tag));
		}
		return a;
	}

	/// <summary>
	/// Compares the used end at offset 4 with the capacity end at offset 8. When there is room, the
	/// element is placed in place; when they are equal, the vector is full and the growth path gets
	/// the current end as its insertion point.
	/// </summary>
	internal static void PushBack(std.eu* a, std.ev* b)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (*(int*)((byte*)a + 8) != (int)num)
		{
			PushBackInPlace(a, b);
		}
		else
		{
			PushBackWithGrowth(a, num, b);
		}
	}

	internal static void DestroyRange(std.eu* a, std.ev* _First, std.ev* _Last)
	{
		DestroyElements(_First, _Last, (std.ez*)a);
	}

	internal static uint MaxSize(std.eu* a)
	{
		return 536870911u;
	}

	/// <summary>
	/// The count becomes a byte count with &lt;&lt; 3. Counts above 2^29 - 1 are raised to
	/// uint.MaxValue, so a wrapped small byte count can never be allocated.
	/// </summary>
	internal static std.ev* AllocateElements(std.ez* a, uint _Count)
	{
		uint num = _Count << 3;
		if (536870911u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (std.ev*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (std.ev*)@new(num);
		}
		return null;
	}

	/// <summary>
	/// Each element is 8 bytes, and the pointer to release sits at offset 4. The loop starts at
	/// _First + 4 and stops when ptr - 4 reaches _Last. Example: two elements at 0x100 visit 0x104
	/// and 0x10C, and then 0x114 - 4 = 0x110 = _Last. _Last - _First must be a multiple of 8.
	/// </summary>
	internal static void DestroyElements(std.ev* _First, std.ev* _Last, std.ez* _Al)
	{
		if (_First != _Last)
		{
			std.ev* ptr = (std.ev*)((byte*)_First + 4);
			do
			{
				uint num = (uint)(*(int*)ptr);
				if (num != 0)
				{
					ReleaseReference(num);
				}
				ptr = (std.ev*)((byte*)ptr + 8);
			}
			while ((byte*)ptr - 4 != (byte*)_Last);
		}
	}

	/// <summary>
	/// The same half-again growth as the byte form, counted in 8-byte elements: (capacity end -
	/// first) &gt;&gt; 3. The cap is 536870911 instead of int.MaxValue.
	/// </summary>
	internal static uint CalculateGrowth(std.eu* a, uint _Newsize)
	{
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 3);
		uint num2 = num / 2;
		if (num <= 536870911 - num2)
		{
			uint num3 = num2 + num;
			return (num3 >= _Newsize) ? num3 : _Newsize;
		}
		return _Newsize;
	}

	internal static void DestroyTrivial(std.fb* a)
	{
	}

	/// <summary>
	/// The guard stores first, current and the allocator in its three slots. It destroys only the
	/// elements built so far, between first and current.
	/// </summary>
	internal static void DestroyGuardedRange(std.fc* a)
	{
		DestroyElements((std.ev*)(*(int*)a), (std.ev*)(*(int*)((byte*)a + 4)), (std.ez*)(*(int*)((byte*)a + 8)));
	}

	/// <summary>
	/// Clears the destination slot, takes both words from b, then nulls b. The handle changes owner
	/// without touching its reference count, and current advances by one 8-byte element.
	/// </summary>
	internal static void EmplaceMoved(std.fc* a, std.ev* b)
	{
		std.ev* ptr = (std.ev*)(*(int*)((byte*)a + 4));
		*(int*)ptr = 0;
		*(int*)((byte*)ptr + 4) = 0;
		*(int*)ptr = *(int*)b;
		*(int*)((byte*)ptr + 4) = *(int*)((byte*)b + 4);
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + 8;
	}

	internal static void DestroyVector(std.ff* a)
	{
		FreeVector(a);
	}

	internal static std.ff* MoveVector(std.ff* a, std.ff* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return a;
	}

	internal static void ReleaseSharedPointer(std.fe* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyElements(std.fe* _First, std.fe* _Last, std.fh* _Al)
	{
		if (_First != _Last)
		{
			std.fe* ptr = (std.fe*)((byte*)_First + 4);
			do
			{
				uint num = (uint)(*(int*)ptr);
				if (num != 0)
				{
					ReleaseReference(num);
				}
				ptr = (std.fe*)((byte*)ptr + 8);
			}
			while ((byte*)ptr - 4 != (byte*)_Last);
		}
	}

	internal static void ReleaseSharedPointer(std.fi* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.bi* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	/// <summary>
	/// Always reports the provider as disabled.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsFontMetricsProviderEnabled(gardetix.iink.text.IFontMetricsProvider* a)
	{
		return false;
	}

	/// <summary>
	/// The default editor listeners do no work, but each one still releases the reference carried
	/// in editor at offset 4. Without that release the count taken for the call would never be
	/// returned.
	/// </summary>
	internal static void OnContentChanged(gardetix.iink.IEditorListener* a, std.ec* editor, std.al* blockIds)
	{
		uint num = (uint)(*(int*)((byte*)editor + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void OnActiveBlockChanged(gardetix.iink.IEditorListener* a, std.ec* editor, gardetix.iink.String* blockId)
	{
		uint num = (uint)(*(int*)((byte*)editor + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void OnError(gardetix.iink.IEditorListener* a, std.ec* editor, gardetix.iink.String* blockId, gardetix.iink.EditorError code, gardetix.iink.String* message)
	{
		uint num = (uint)(*(int*)((byte*)editor + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void OnBlockMessage(GardeTix.IInk.EditorListenerWrapper* a, std.ec* editor, gardetix.iink.String* blockId, gardetix.iink.String* message)
	{
		uint num = (uint)(*(int*)((byte*)editor + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	/// <summary>
	/// The default render target reports no offscreen support and a pixel density of 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool SupportsOffscreenRendering(gardetix.iink.IRenderTarget* a)
	{
		return false;
	}

	internal static float GetPixelDensity(gardetix.iink.IRenderTarget* a)
	{
		return 1f;
	}

	/// <summary>
	/// Returns uint.MaxValue as the surface id, because the default target never creates a surface.
	/// </summary>
	internal static uint CreateOffscreenSurface(gardetix.iink.IRenderTarget* a, int width, int height, [MarshalAs(UnmanagedType.U1)] bool alphaMask)
	{
		return uint.MaxValue;
	}

	internal static void ReleaseOffscreenSurface(gardetix.iink.IRenderTarget* a, uint surfaceId)
	{
	}

	internal static void ReleaseOffscreenCanvas(gardetix.iink.IRenderTarget* a, gardetix.iink.graphics.ICanvas* canvas)
	{
	}

	/// <summary>
	/// Fills a 40-byte event: 3 in the first int, zero floats at offsets 4 and 8, -1 as a long at
	/// offset 16, 0 at offsets 24 and 28, and -1 at offset 32. The 40 bytes match the size that
	/// AllocateElements multiplies PointerEvent counts by.
	/// </summary>
	internal static gardetix.iink.PointerEvent* InitializePointerEvent(gardetix.iink.PointerEvent* a)
	{
		*(int*)a = 3;
		*(float*)((byte*)a + 4) = 0f;
		*(float*)((byte*)a + 8) = 0f;
		*(long*)((byte*)a + 16) = -1;
		*(float*)((byte*)a + 24) = 0f;
		*(int*)((byte*)a + 28) = 0;
		*(int*)((byte*)a + 32) = -1;
		return a;
	}

	/// <summary>
	/// Frees the vector through the FreeVector overload for the other type, so both types must
	/// share the same three-slot layout.
	/// </summary>
	internal static void DestroyVector(std.fs* a)
	{
		FreeVector((std.fz*)a);
	}

	internal static void ReleaseSharedPointer(std.fv* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyVector(std.fz* a)
	{
		FreeVector(a);
	}

	internal static void ReleaseSharedPointer(std.ga* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.fp* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.ef* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.fu* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyVector(std.gb* a)
	{
		FreeVector(a);
	}

	internal static std.gb* MoveVector(std.gb* a, std.gb* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return a;
	}

	internal static void DestroyVector(std.gc* a)
	{
		FreeVector(a);
	}

	internal static std.gc* MoveVector(std.gc* a, std.gc* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return a;
	}

	internal static void DestroyVector(std.gd* a)
	{
		FreeVector(a);
	}

	internal static void ReleaseSharedPointer(std.fr* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.fq* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyVector(std.be* a)
	{
		FreeVector(a);
	}

	internal static std.be* MoveVector(std.be* a, std.be* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return a;
	}

	internal static void DestroyVector(std.en* a)
	{
		FreeVector(a);
	}

	internal static void ReleaseSharedPointer(std.ec* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	/// <summary>
	/// The node pointer is in the first slot and is freed as a 92-byte block, the same size
	/// AllocateElements uses for this node type.
	/// </summary>
	internal static void FreeNode(std.gh* a)
	{
		DeallocateNode((std.gl*)a, (std.gf*)(*(int*)a));
	}

	internal static void PushBack(std.gj* a, std.fp* b)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (*(int*)((byte*)a + 8) != (int)num)
		{
			PushBackInPlace(a, b);
		}
		else
		{
			PushBackWithGrowth(a, num, b);
		}
	}

	internal static void DestroyVector(std.gj* a)
	{
		FreeVector(a);
	}

	/// <summary>
	/// PointerEvent elements are 40 bytes. 107374182 is the floor of 4294967295 / 40, so count * 40
	/// cannot overflow 32 bits.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.gd* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 107374182u)
		{
			ThrowVectorTooLong();
		}
		gardetix.iink.PointerEvent* p = AllocateElements((std.ge*)a, _Newcapacity);
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity * 40);
		return true;
	}

	/// <summary>
	/// GlyphMetrics elements are 24 bytes. 178956970 is the floor of 4294967295 / 24.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.be* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 178956970u)
		{
			ThrowVectorTooLong();
		}
		gardetix.iink.text.GlyphMetrics* p = AllocateElements((std.ce*)a, _Newcapacity);
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity * 24);
		return true;
	}

	/// <summary>
	/// Rectangle elements are 16 bytes. 268435455 is 2^28 - 1, the largest count whose size, count
	/// * 16, fits in 32 bits.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.en* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 268435455u)
		{
			ThrowVectorTooLong();
		}
		gardetix.iink.graphics.Rectangle* p = AllocateElements((std.eo*)a, _Newcapacity);
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity * 16);
		return true;
	}

	internal static gardetix.iink.PointerEvent* AllocateElements(std.ge* a, uint _Count)
	{
		uint num = _Count * 40u;
		if (107374182u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (gardetix.iink.PointerEvent*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (gardetix.iink.PointerEvent*)@new(num);
		}
		return null;
	}

	internal static gardetix.iink.text.GlyphMetrics* AllocateElements(std.ce* a, uint _Count)
	{
		uint num = _Count * 24u;
		if (178956970u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (gardetix.iink.text.GlyphMetrics*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (gardetix.iink.text.GlyphMetrics*)@new(num);
		}
		return null;
	}

	internal static gardetix.iink.graphics.Rectangle* AllocateElements(std.eo* a, uint _Count)
	{
		uint num = _Count * 16u;
		if (268435455u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (gardetix.iink.graphics.Rectangle*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (gardetix.iink.graphics.Rectangle*)@new(num);
		}
		return null;
	}

	internal static void DestroyRange(std.gj* a, std.fp* _First, std.fp* _Last)
	{
		DestroyElements(_First, _Last, (std.gn*)a);
	}

	/// <summary>
	/// The size passed to the sized delete must match the 92 bytes each node was allocated with.
	/// </summary>
	internal static void DeallocateNode(std.gl* _Al, std.gf* _Ptr)
	{
		delete(_Ptr, 92u);
	}

	internal static void DestroyElements(std.fp* _First, std.fp* _Last, std.gn* _Al)
	{
		if (_First != _Last)
		{
			std.fp* ptr = (std.fp*)((byte*)_First + 4);
			do
			{
				uint num = (uint)(*(int*)ptr);
				if (num != 0)
				{
					ReleaseReference(num);
				}
				ptr = (std.fp*)((byte*)ptr + 8);
			}
			while ((byte*)ptr - 4 != (byte*)_Last);
		}
	}

	internal static uint CalculateGrowth(std.gj* a, uint _Newsize)
	{
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 3);
		uint num2 = num / 2;
		if (num <= 536870911 - num2)
		{
			uint num3 = num2 + num;
			return (num3 >= _Newsize) ? num3 : _Newsize;
		}
		return _Newsize;
	}

	internal static std.fp* AllocateElements(std.gn* a, uint _Count)
	{
		uint num = _Count << 3;
		if (536870911u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (std.fp*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (std.fp*)@new(num);
		}
		return null;
	}

	/// <summary>
	/// 46684427 is the floor of 4294967295 / 92, so count * 92 stays within 32 bits.
	/// </summary>
	internal static std.gf* AllocateElements(std.gl* a, uint _Count)
	{
		uint num = _Count * 92u;
		if (46684427u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (std.gf*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (std.gf*)@new(num);
		}
		return null;
	}

	internal static void DestroyTrivial(std.ep* a)
	{
	}

	internal static void DestroyTrivial(std.eq* a)
	{
	}

	internal static void DestroyTrivial(std.go* a)
	{
	}

	/// <summary>
	/// The stored callable starts 4 bytes into the object, after its first word. GetStoredFunction
	/// and InvokePredicate use the same offset.
	/// </summary>
	internal static void* GetTarget(std.gq* a)
	{
		return (void*)((byte*)a + 4);
	}

	internal static std.gm* GetStoredFunction(std.gq* a, void* _Where)
	{
		return (std.gm*)GetStoredFunction((h.PredicateWrapper*)((byte*)a + 4));
	}

	internal static void DestroyTrivial(std.gp* a)
	{
	}

	internal static void DestroyTrivial(std.gr* a)
	{
	}

	internal static void DestroyTrivial(std.gs* a)
	{
	}

	internal static void DestroyTrivial(std.ei* a)
	{
	}

	/// <summary>
	/// Forwards the String to the wrapper stored 4 bytes in and returns its result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InvokePredicate(std.gq* a, gardetix.iink.String* b)
	{
		return InvokePredicate((h.PredicateWrapper*)((byte*)a + 4), b);
	}

	internal static void DestroyGuardedRange(std.gu* a)
	{
		DestroyElements((std.fp*)(*(int*)a), (std.fp*)(*(int*)((byte*)a + 4)), (std.gn*)(*(int*)((byte*)a + 8)));
	}

	internal static void EmplaceMoved(std.gu* a, std.fp* b)
	{
		std.fp* ptr = (std.fp*)(*(int*)((byte*)a + 4));
		*(int*)ptr = 0;
		*(int*)((byte*)ptr + 4) = 0;
		*(int*)ptr = *(int*)b;
		*(int*)((byte*)ptr + 4) = *(int*)((byte*)b + 4);
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + 8;
	}

	/// <summary>
	/// Allocates 4 bytes and constructs them through wm. constructed becomes true only after the
	/// try body finishes, so the finally block frees the block only when construction threw. If the
	/// allocation itself returns null, the result is null.
	/// </summary>
	internal static gardetix.engine.CertificatePlatformCallback* CreateCertificateCallback(EngineFactoryHelperWpf* a)
	{
		CertificateCallback* ptr = (CertificateCallback*)@new(4u);
		bool constructed = false;
		CertificateCallback* result;
		try
		{
			if (ptr != null)
			{
				result = wm(ptr);
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(ptr, 4u);
			}
		}
		return (gardetix.engine.CertificatePlatformCallback*)result;
	}

	internal static void ReleaseSharedPointer(std.hf* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.hg* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.eh* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.hc* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.he* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.hd* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.hh* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void DestroyTrivial(std.hi* a)
	{
	}

	internal static void DestroyTrivial(std.hj* a)
	{
	}

	/// <summary>
	/// Skips a null renderer. Otherwise it disposes through the IDisposable interface.
	/// </summary>
	internal static void DisposeRenderer(GardeTix.IInk.RenderTargetWrapper* a, GardeTix.IInk.Renderer renderer)
	{
		if (renderer != null)
		{
			((IDisposable)renderer).Dispose();
		}
	}

	internal static void DisposeRenderer(GardeTix.IInk.ImageDrawerWrapper* a, GardeTix.IInk.Renderer renderer)
	{
		if (renderer != null)
		{
			((IDisposable)renderer).Dispose();
		}
	}

	internal static void ReleaseSharedPointer(std.hn* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.hp* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.ho* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void ReleaseSharedPointer(std.fo* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			ReleaseReference(num);
		}
	}

	internal static void PushBack(std.hr* a, std.hn* b)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (*(int*)((byte*)a + 8) != (int)num)
		{
			PushBackInPlace(a, b);
		}
		else
		{
			PushBackWithGrowth(a, num, b);
		}
	}

	internal static void DestroyVector(std.hr* a)
	{
		FreeVector(a);
	}

	internal static void DestroyRange(std.hr* a, std.hn* _First, std.hn* _Last)
	{
		DestroyElements(_First, _Last, (std.hs*)a);
	}

	internal static void DestroyElements(std.hn* _First, std.hn* _Last, std.hs* _Al)
	{
		if (_First != _Last)
		{
			std.hn* ptr = (std.hn*)((byte*)_First + 4);
			do
			{
				uint num = (uint)(*(int*)ptr);
				if (num != 0)
				{
					ReleaseReference(num);
				}
				ptr = (std.hn*)((byte*)ptr + 8);
			}
			while ((byte*)ptr - 4 != (byte*)_Last);
		}
	}

	internal static uint CalculateGrowth(std.hr* a, uint _Newsize)
	{
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 3);
		uint num2 = num / 2;
		if (num <= 536870911 - num2)
		{
			uint num3 = num2 + num;
			return (num3 >= _Newsize) ? num3 : _Newsize;
		}
		return _Newsize;
	}

	internal static std.hn* AllocateElements(std.hs* a, uint _Count)
	{
		uint num = _Count << 3;
		if (536870911u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (std.hn*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (std.hn*)@new(num);
		}
		return null;
	}

	internal static void DestroyTrivial(std.ht* a)
	{
	}

	internal static void DestroyTrivial(std.hu* a)
	{
	}

	internal static void DestroyTrivial(std.gt* a)
	{
	}

	internal static void DestroyGuardedRange(std.hv* a)
	{
		DestroyElements((std.hn*)(*(int*)a), (std.hn*)(*(int*)((byte*)a + 4)), (std.hs*)(*(int*)((byte*)a + 8)));
	}

	internal static void EmplaceMoved(std.hv* a, std.hn* b)
	{
		std.hn* ptr = (std.hn*)(*(int*)((byte*)a + 4));
		*(int*)ptr = 0;
		*(int*)((byte*)ptr + 4) = 0;
		*(int*)ptr = *(int*)b;
		*(int*)((byte*)ptr + 4) = *(int*)((byte*)b + 4);
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + 8;
	}

	/// <summary>
	/// The wide form of CreateString. Inline storage holds up to 7 UTF-16 units, so from capacity 8
	/// upward the heap pointer is read from the first word.
	/// </summary>
	internal static gardetix.iink.String* CreateString(gardetix.iink.String* a, std.bd* str)
	{
		uint num = (uint)(*(int*)((byte*)str + 16));
		char* p = (char*)str;
		if (8u <= (uint)(*(int*)((byte*)str + 20)))
		{
			p = (char*)(*(int*)str);
		}
		*(int*)a = (int)CreateStringImpl(p, num);
		return a;
	}

	internal static char* StringData(std.bd* a)
	{
		char* p = (char*)a;
		if (8u <= (uint)(*(int*)((byte*)a + 20)))
		{
			p = (char*)(*(int*)a);
		}
		return p;
	}

	internal static void DestroyTrivial(std.bt* a)
	{
	}

	/// <summary>
	/// String handles are 4 bytes each. The limit 1073741823 is 2^30 - 1, so count * 4 fits in 32
	/// bits.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AllocateVector(std.al* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 1073741823u)
		{
			ThrowVectorTooLong();
		}
		gardetix.iink.String* p = AllocateElements((std.fa*)a, _Newcapacity);
		*(int*)a = (int)p;
		*(int*)((byte*)a + 4) = (int)p;
		*(int*)((byte*)a + 8) = (int)((byte*)p + _Newcapacity * 4);
		return true;
	}

	internal static void DestroyTrivial(std.bw._Bxty* a)
	{
	}

	/// <summary>
	/// Produces an empty wide string: length 0, capacity 7 and a zero UTF-16 unit as its terminator
	/// in the inline buffer.
	/// </summary>
	internal static void InitializeString(std.bd* a)
	{
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 7;
		*(short*)a = 0;
	}

	internal static gardetix.iink.String* AllocateElements(std.fa* a, uint _Count)
	{
		uint num = _Count << 2;
		if (1073741823u < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (gardetix.iink.String*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (gardetix.iink.String*)@new(num);
		}
		return null;
	}

	internal static uint MaxSize(std.bd* a)
	{
		return 2147483646u;
	}

	internal static char* AllocateElements(std.cc* a, uint _Count)
	{
		uint num = _Count << 1;
		if (int.MaxValue < _Count)
		{
			num = uint.MaxValue;
		}
		if (num >= 4096u)
		{
			return (char*)AllocateAligned(num);
		}
		if (num != 0)
		{
			return (char*)@new(num);
		}
		return null;
	}

	/// <summary>
	/// Releases each 4-byte String handle from the first slot up to the end slot at offset 4. An
	/// empty range releases nothing.
	/// </summary>
	internal static void DestroyStringRange(std.hx* a)
	{
		gardetix.iink.String* end = (gardetix.iink.String*)(*(int*)((byte*)a + 4));
		gardetix.iink.String* b = (gardetix.iink.String*)(*(int*)a);
		if (b != end)
		{
			do
			{
				ReleaseStringImpl((std.bj*)b);
				b = (gardetix.iink.String*)((byte*)b + 4);
			}
			while (b != end);
		}
	}

	/// <summary>
	/// Carries both the exception that stopped loading and the one raised during cleanup, so
	/// neither is lost.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new d.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new d.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new d.ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		d.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads the native GUID layout: a 32-bit field, two 16-bit fields and eight single bytes, each
	/// in the machine's own byte order.
	/// </summary>
	[SecuritySafeCritical]
	internal static Guid ToGuid(_GUID* guid)
	{
		return new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
	}

	/// <summary>
	/// True only when the stored reason value is greater than 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1u;
	}

	[SecuritySafeCritical]
	internal static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True if per-process setup is still pending, or if native setup is pending and the native
	/// startup state is still uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		return (HasPerProcessInitialization() && !perProcessInitialized) || (HasNativeInitialization() && !nativeInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetInitializationFlag()
	{
		return initializationFlag;
	}

	internal static void ResetInitialized()
	{
		initialized = 0;
	}

	internal static void ResetUnloadStarted()
	{
		unloadStarted = 0;
	}

	internal static void ResetDefaultDomainFlag()
	{
		defaultDomainFlag = false;
	}

	internal static void ResetFourthStageProgress()
	{
		fourthStageProgress = d.Progress.too_early;
	}

	internal static void ResetThirdStageProgress()
	{
		thirdStageProgress = d.Progress.too_early;
	}

	internal static void ResetFirstStageProgress()
	{
		firstStageProgress = d.Progress.too_early;
	}

	internal static void ResetSecondStageProgress()
	{
		secondStageProgress = d.Progress.too_early;
	}

	/// <summary>
	/// The message is set before the work starts, so if InitializeDefaultDomain throws, the catch
	/// in InitializeLanguageSupport reports this stage's text through GetHandleString.
	/// </summary>
	[SecuritySafeCritical]
	internal static void InitializeDefaultDomain(d.LanguageSupport* a)
	{
		SetHandleString((hy*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	/// <summary>
	/// Updates the failure message for this stage, then registers OnDomainUnload to run when the
	/// module is uninitialized.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void InitializeUnloadRegistration(d.LanguageSupport* a)
	{
		SetHandleString((hy*)a, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Clears the per-process flag every time. It runs _cexit and resets the native startup state
	/// only when this module did the native initialization, so a native runtime started elsewhere
	/// is left running.
	/// </summary>
	[SecurityCritical]
	internal static int ExitCallback(void* cookie)
	{
		_exit_callback();
		perProcessInitialized = false;
		if (nativeInitializedByModule)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			nativeInitializedByModule = false;
		}
		nativeInitialized = false;
		return 0;
	}

	/// <summary>
	/// Exchange returns the old value, so only the first unload event that sees initialized set
	/// does any work; a second event sees 1 and returns. The exit callbacks always run, and the
	/// default domain is torn down only when this decrement brings userCount to 0.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal static void OnDomainUnload(object sender, EventArgs e)
	{
		if (initialized != 0 && Interlocked.Exchange(ref unloadStarted, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref userCount) == 0;
			RunAppExitCallbacks();
			if (flag)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes InitializeLanguageSupport's user count the same way OnDomainUnload does. Any failure
	/// during cleanup is wrapped together with the original exception. The bare catch handles
	/// thrown objects that are not Exception instances.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void CleanupAfterFailure(d.LanguageSupport* a, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref userCount) == 0;
			RunAppExitCallbacks();
			if (flag)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates a GC handle with no target and stores it as an int at a. SetHandleString and
	/// GetHandleString later read and replace its string target.
	/// </summary>
	[SecurityCritical]
	internal static d.LanguageSupport* ConstructLanguageSupport(d.LanguageSupport* a)
	{
		AllocateHandle((hy*)a);
		return a;
	}

	[SecurityCritical]
	internal static void DestroyLanguageSupport(d.LanguageSupport* a)
	{
		FreeHandle((hy*)a);
	}

	/// <summary>
	/// Sets the default failure message, counts one user, runs the stages, and on any failure
	/// cleans up and throws a ModuleLoadException with the last message set.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void InitializeLanguageSupport(d.LanguageSupport* a)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleString((hy*)a, "The C++ module failed to load.\n");
			// The increment and the flag are placed in the finally of an empty try inside a
			// constrained region, so an asynchronous abort cannot separate the two. The flag then
			// tells the catch whether there is a count to undo.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref userCount);
				flag = true;
			}
			// Each stage can replace the message held in the handle, so a failure reports the text
			// of the last stage that set one.
			InitializeStages(a);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				CleanupAfterFailure(a, innerException);
			}
			ThrowModuleLoadException(GetHandleString((hy*)a), innerException);
		}
		catch
		{
			if (flag)
			{
				CleanupAfterFailure(a, null);
			}
			ThrowModuleLoadException(GetHandleString((hy*)a), null);
		}
	}

	[SecuritySafeCritical]
	internal static string GetHandleString(hy* a)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)a);
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static hy* SetHandleString(hy* a, string t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)a);
		handle.Target = t;
		return a;
	}

	/// <summary>
	/// The slot is zeroed after Free, so the freed handle value is not left stored.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void FreeHandle(hy* a)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)a);
		handle.Free();
		*(int*)a = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static hy* AllocateHandle(hy* a)
	{
		*(int*)a = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
		return a;
	}

	/// <summary>
	/// Returning ValueType lets null stand for "no handle", while a present handle comes back as a
	/// boxed GCHandle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static ValueType GetDomainHandle()
	{
		if (domainHandle != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(domainHandle));
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void SetDomainHandle(object value)
	{
		domainHandle = null;
		AllocateDomainHandle(value);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasDomainHandle()
	{
		return GetDomainObject() != null;
	}

	/// <summary>
	/// The first call, when there is no domain object, creates one and restarts the count. Every
	/// call then adds 1. Example: two acquires bring the count to 2; two releases bring it back to
	/// 0, and the second release frees the handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddDomainReference()
	{
		if (!HasDomainHandle())
		{
			SetDomainHandle(new object());
			domainReferenceCount = 0;
		}
		domainReferenceCount++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseDomainReference()
	{
		domainReferenceCount--;
		if (domainReferenceCount == 0)
		{
			FreeDomainHandle();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireDomain()
	{
		AddDomainReference();
		return HasDomainHandle();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseDomain()
	{
		ReleaseDomainReference();
	}

	/// <summary>
	/// 128 bytes give 32 slots of 4 bytes. Begin is stored encoded, and end equals begin, so the
	/// list starts empty. The method returns 1 on success and 0 when the domain cannot be acquired,
	/// in which case the list fields are left untouched.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static int _initatexit_m()
	{
		int result = 0;
		if (AcquireDomain())
		{
			IntPtr p = Marshal.AllocHGlobal(128);
			__onexitbegin_m = EncodePointer(p.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Returns 1 whether or not the domain was acquired. When acquisition fails, the app-domain
	/// list fields keep their earlier values.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static int _initatexit_app_domain()
	{
		if (AcquireDomain())
		{
			IntPtr p = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = EncodePointer(p.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(d.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer's value as a metadata token, resolves it against this module's
	/// ModuleHandle, and returns the native entry point of the method it names.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
	}
}
