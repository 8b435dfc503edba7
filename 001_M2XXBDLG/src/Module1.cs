/*
 * Declares native entry points into the C runtime, Win32, sockets and C++ stream internals, and
 * builds helpers on them that work on native structures through fixed byte offsets. The structures
 * covered are stream buffers, counters, FIFO/LIFO registers, schedule blocks, serial Modbus frames
 * and I/O object requests, so each offset must match the native layout exactly. The rest handles
 * module load and unload. LanguageSupportInitialize takes a reference on kk and keeps an error
 * message in a GC-handle root. DomainUnload or Cleanup drop that reference and run the exit lists.
 * Exit callbacks are added through _atexit_helper, which only works after LockInitialize has
 * created the shared lock object.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal unsafe partial class Module1
{
  /// <summary>
  /// Set to 1 by the first DomainUnload that swaps it in, so teardown runs once per module;
  /// ResetUninitialized rearms it. FixedAddressValueType keeps each of these statics at one
  /// address, so native code can hold pointers to them.
  /// </summary>
  [FixedAddressValueType]
  internal static int uninitialized;

  /// <summary>
  /// Progress.State stage markers; in this file they are only written by the Reset*State methods,
  /// which put them back to Uninitialized.
  /// </summary>
  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress.State initializedVtables;

  [FixedAddressValueType]
  internal static bool isDefaultDomain;

  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress.State initializedNative;

  /// <summary>
  /// DomainUnload does nothing while this is zero; ResetModuleInitialized clears it.
  /// </summary>
  [FixedAddressValueType]
  internal static int initializedModule;

  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress.State initializedPerProcess;

  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress.State initializedPerAppDomain;

  /// <summary>
  /// Capacity of the per-app-domain exit list, counted in 4-byte entries; _initatexit_app_domain
  /// starts it at 32 and _atexit_helper grows it.
  /// </summary>
  [FixedAddressValueType]
  internal static uint __exit_list_size_app_domain;

  /// <summary>
  /// Start of the per-app-domain exit table, kept in EncodePointer form; every reader must pass it
  /// through DecodePointer first.
  /// </summary>
  [FixedAddressValueType]
  internal static delegate*<void>* __onexitbegin_app_domain;

  /// <summary>
  /// One past the last registered entry, also encoded; begin equal to end means the list is empty.
  /// </summary>
  [FixedAddressValueType]
  internal static delegate*<void>* __onexitend_app_domain;

  /// <summary>
  /// Raw GCHandle value for the lock object; GetLockHandle turns it back into a handle and
  /// SetLockObject clears it before ql runs.
  /// </summary>
  [FixedAddressValueType]
  internal static void* lockHandle;

  /// <summary>
  /// Number of LockAddRef calls not yet matched by LockRelease; qn runs when it drops back to zero.
  /// </summary>
  [FixedAddressValueType]
  internal static int lockRefCount;

  /// <summary>
  /// DecodePointer and EncodePointer are paired: table pointers are stored encoded and decoded
  /// before each use, so a raw pointer written into those fields would decode to garbage.
  /// </summary>
  [DllImport("KERNEL32.dll")]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SuppressUnmanagedCodeSecurity]
  [SecurityCritical]
  public static extern void* DecodePointer(void* Ptr);

  [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl)]
  [SecurityCritical]
  [SuppressUnmanagedCodeSecurity]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  public static extern void* _encoded_null();

  [SuppressUnmanagedCodeSecurity]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [DllImport("KERNEL32.dll")]
  public static extern void* EncodePointer(void* Ptr);

  /// <summary>
  /// For the ThisCall imports below, p0 is passed as the native object's this pointer, so it must
  /// point at a fully constructed object of the expected type.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint LocaleIdIndex(std.locale.id* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void FacetIncref(std.locale.facet* p0);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  internal static extern std.locale.facet* FacetDecref(std.locale.facet* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern bool CodecvtAlwaysNoconv(std.codecvt_base* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreambufDestroy(std.z* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void IosBaseDestroy(std.aa* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void IosClear(std.aa* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  internal static extern void OstreamOsfx(std.u* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.u* OstreamWrite(std.u* p0, sbyte* p1, long p2);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int CodecvtIn(std.w* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int CodecvtOut(std.w* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern sbyte* StreambufEback(std.z* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreambufGptr(std.z* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern sbyte* StreambufPbase(std.z* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern sbyte* StreambufEgptr(std.z* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreambufPptr(std.z* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  internal static extern sbyte* StreambufGndec(std.z* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern sbyte* StreambufEpptr(std.z* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreambufGninc(std.z* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void IosSetstate(std.aa* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  internal static extern std.aa* IosBaseConstruct(std.aa* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern std.u* OstreamConstruct(std.u* p0, std.z* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int CodecvtUnshift(std.w* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern std.z* StreambufConstruct(std.z* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern std.locale* StreambufGetloc(std.z* p0, std.locale* p1);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  internal static extern void StreambufSetg(std.z* p0, sbyte* p1, sbyte* p2, sbyte* p3);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreambufInit(std.z* p0);

  /// <summary>
  /// FileBufInit uses this overload to point the buffer's get and put pointers at fields inside a C
  /// runtime FILE, so the stream reads and writes that FILE's buffer directly.
  /// </summary>
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreambufInit(std.z* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint CodecvtGetcat(std.locale.facet** p0, std.locale* p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint ResumeThread(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern uint SuspendThread(void* p0);

  /// <summary>
  /// PushFacetNode uses this to allocate its 8-byte list nodes, and FacNodeDelete releases them
  /// with delete.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void* @new(uint p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxQueryExceptionSize();

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxDetectRethrow(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern int fclose(_iobuf* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int QueryPerformanceFrequency(_LARGE_INTEGER* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void delete(void* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern void FreeBlock(void* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void _lock_file(_iobuf* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern int fsetpos(_iobuf* p0, long* p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void Sleep(uint p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int fgetc(_iobuf* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int fflush(_iobuf* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int _fseeki64(_iobuf* p0, long p1, int p2);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern int fgetpos(_iobuf* p0, long* p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int ungetc(int p0, _iobuf* p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int QueryPerformanceCounter(_LARGE_INTEGER* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _unlock_file(_iobuf* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void* memmove(void* p0, void* p1, uint p2);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern _iobuf* FileOpen(sbyte* p0, int p1, int p2);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern std.locale._Locimp* LocaleInit();

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ThrowLengthError(sbyte* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void LockitLock(int p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void LockitUnlock(int p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern void ThrowOutOfRange(sbyte* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.exception* ExceptionConstruct(std.exception* p0, std.exception* p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern std.exception* ExceptionConstruct(std.exception* p0, sbyte** p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ExceptionDestroy(std.exception* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.bad_cast* BadCastConstruct(std.bad_cast* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int fputc(int p0, _iobuf* p1);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern double ceil(double p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int strtol(sbyte* p0, sbyte** p1, int p2);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern long _strtoi64(sbyte* p0, sbyte** p1, int p2);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern double strtod(sbyte* p0, sbyte** p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void exit(int p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int setsockopt(uint p0, int p1, int p2, sbyte* p3, int p4);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int closesocket(uint p0);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int WSAStartup(ushort p0, WSAData* p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int getaddrinfo(sbyte* p0, sbyte* p1, addrinfo* p2, addrinfo** p3);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int select(int p0, fd_set* p1, fd_set* p2, fd_set* p3, timeval* p4);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int ResetEvent(void* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int WSAGetLastError();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern ushort htons(ushort p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int WSACleanup();

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int recv(uint p0, sbyte* p1, int p2, int p3);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int bind(uint p0, sockaddr* p1, int p2);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern uint socket(int p0, int p1, int p2);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void freeaddrinfo(addrinfo* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int SetEvent(void* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint WaitForSingleObject(void* p0, uint p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int send(uint p0, sbyte* p1, int p2, int p3);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int getsockopt(uint p0, int p1, int p2, sbyte* p3, int* p4);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int SystemTimeToFileTime(_SYSTEMTIME* p0, _FILETIME* p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int listen(uint p0, int p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern uint accept(uint p0, sockaddr* p1, int* p2);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int SetThreadPriority(void* p0, int p1);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern int rand();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* Allocate(uint p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern void GetLocalTime(_SYSTEMTIME* p0);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int FileTimeToSystemTime(_FILETIME* p0, _SYSTEMTIME* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void* GetCurrentThread();

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  internal static extern int TryEnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int GetClientRect(HWND__* p0, tagRECT* p1);

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RedrawWindow(HWND__* p0, tagRECT* p1, HRGN__* p2, uint p3);

  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern HWND__* GetDesktopWindow();

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6);

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void* _getFiberPtrId();

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _amsg_exit(int p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __security_init_cookie();

  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  internal static extern void _cexit();

  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void terminate();

  /// <summary>
  /// Adds the facet to the ks list without taking the lock; FacetTidy frees every node on that list
  /// under lock kind 0.
  /// </summary>
  internal static void FacetRegister(std.locale.facet* facet)
  {
    PushFacetNode(facet);
  }

  /// <summary>
  /// Clears a task record so it can be reused: gf and gg go into the ints at offsets 20 and 24, and
  /// the ints at 8, 12 and 16 are zeroed.
  /// </summary>
  internal static void InitFwEntry(CODE_GEN_MGT* TaskMgt)
  {
    byte* mgt = (byte*)TaskMgt;
    *(int*)(mgt + 20) = gf;
    *(int*)(mgt + 24) = gg;
    *(int*)(mgt + 12) = 0;
    *(int*)(mgt + 16) = 0;
    *(int*)(mgt + 8) = 0;
    // Byte 28 bit 0 is what StoreIndexedBit_Fcn and StoreNotIndexedBit_Fcn read, so a fresh record
    // starts with that bit clear.
    mgt[28] = 0;
  }

  internal static void LogicSolveReturn()
  {
  }

  internal static void SuspendFeatures()
  {
  }

  /// <summary>
  /// Sets up the small-string form: capacity 15 at offset 20, length 0 at offset 16 and a
  /// terminator in the inline buffer at offset 0; capacity 16 or more means offset 0 holds a heap
  /// pointer instead.
  /// </summary>
  internal static std.s* StringInit(std.s* str)
  {
    byte* s = (byte*)str;
    *(int*)(s + 20) = 15;
    *(int*)(s + 16) = 0;
    s[0] = 0;
    return str;
  }

  internal static void StringTidy(std.s* str)
  {
    byte* s = (byte*)str;
    // Only heap-backed strings own a buffer; with capacity 15 the bytes at offset 0 are inline
    // text and passing them to delete would corrupt the heap. For example, capacity 31 frees the
    // pointer, while capacity 15 skips the free.
    if ((uint)*(int*)(s + 20) >= 16u)
    {
      delete((void*)*(int*)s);
    }
    *(int*)(s + 20) = 15;
    *(int*)(s + 16) = 0;
    s[0] = 0;
  }

  internal static void FileBufLock(std.ac* buf)
  {
    // Offset 84 holds the FILE pointer; it is zero whenever no file is attached (FileBufClose
    // clears it), and then no lock is taken.
    _iobuf* file = (_iobuf*)*(int*)((byte*)buf + 84);
    if (file != null)
    {
      _lock_file(file);
    }
  }

  internal static void FileBufUnlock(std.ac* buf)
  {
    _iobuf* file = (_iobuf*)*(int*)((byte*)buf + 84);
    if (file != null)
    {
      _unlock_file(file);
    }
  }

  /// <summary>
  /// Tries three ways to put _Meta back: step back in the current get area, ungetc into the FILE,
  /// or the one-byte slot at offset 72. It returns _Meta on success and -1 when none of them
  /// applies.
  /// </summary>
  internal static int FileBufPbackfail(std.ac* buf, int _Meta)
  {
    byte* p = (byte*)buf;
    std.z* streambuf = (std.z*)buf;
    // Stepping back is only possible when a get area exists and gptr is past eback.
    if (StreambufGptr(streambuf) != null && StreambufEback(streambuf) < StreambufGptr(streambuf))
    {
      // -1 means "back up without a character"; otherwise the byte before gptr must already equal
      // _Meta, because the buffer is not overwritten here. For example, with 'x' before gptr,
      // _Meta 'x' succeeds and 'y' falls through.
      if (_Meta == -1 || (byte)StreambufGptr(streambuf)[-1] == _Meta)
      {
        StreambufGndec(streambuf);
        // Returns 0 rather than -1 for the no-character case, so callers see success instead of
        // end-of-file.
        return _Meta == -1 ? 0 : _Meta;
      }
    }
    _iobuf* file = (_iobuf*)*(int*)(p + 84);
    if (file == null || _Meta == -1)
    {
      return -1;
    }
    // Offset 68 is the converter stored by FileBufInitCvt; ungetc is used only when no conversion
    // is active, because converted text would not match raw file bytes.
    if (*(int*)(p + 68) == 0 && ungetc((byte)_Meta, file) != -1)
    {
      return _Meta;
    }
    sbyte* myChar = (sbyte*)(p + 72);
    // The slot at offset 72 holds one byte; if the get area already points at it, a second
    // put-back cannot fit and the call fails.
    if (StreambufGptr(streambuf) != myChar)
    {
      *myChar = (sbyte)_Meta;
      FileBufSetBack(buf);
      return _Meta;
    }
    return -1;
  }

  internal static std.z* FileBufSetbuf(std.ac* buf, sbyte* _Buffer, long _Count)
  {
    _iobuf* file = (_iobuf*)*(int*)((byte*)buf + 84);
    if (file != null)
    {
      // For the C runtime's setvbuf, mode 4 means unbuffered and 0 means fully buffered. A null
      // buffer with zero length asks for unbuffered mode, and any other pair uses full buffering
      // with the given buffer.
      int mode = _Buffer == null && _Count == 0L ? 4 : 0;
      if (setvbuf(file, _Buffer, mode, (uint)_Count) == 0)
      {
        // setvbuf replaces the FILE's internal buffer, so the stream is rebound to the new FILE
        // pointers; without this step its get and put pointers would still aim at the old buffer.
        FileBufInit(buf, (_iobuf*)*(int*)((byte*)buf + 84), std.ac._Initfl._Openfl);
        return (std.z*)buf;
      }
    }
    return null;
  }

  internal static void FileBufInitCvt(std.ac* buf, std.locale* _Loc)
  {
    // mo(_Loc) supplies the converter; it is stored only when it actually converts, so zero at
    // offset 68 always means pass-through.
    std.w* converter = mo(_Loc);
    if (CodecvtAlwaysNoconv((std.codecvt_base*)converter))
    {
      *(int*)((byte*)buf + 68) = 0;
    }
    else
    {
      *(int*)((byte*)buf + 68) = (int)converter;
      // Clearing the get and put areas means no bytes buffered under the old conversion rules stay
      // readable.
      StreambufInit((std.z*)buf);
    }
  }

  /// <summary>
  /// Returns buf when everything worked and null otherwise. The buffer is reset to the no-file
  /// state in every case, even when closing failed.
  /// </summary>
  internal static std.ac* FileBufClose(std.ac* buf)
  {
    byte* p = (byte*)buf;
    std.ac* result = buf;
    if (*(int*)(p + 84) == 0)
    {
      result = null;
    }
    else
    {
      // mi runs before fclose and its failure only marks the result; fclose is still attempted, so
      // the FILE is not left open.
      if (!mi(buf))
      {
        result = null;
      }
      if (fclose((_iobuf*)*(int*)(p + 84)) != 0)
      {
        result = null;
      }
    }
    // These resets match what FileBufInit does for a null file: flags at 80 and 73 cleared, get
    // and put areas emptied, the FILE pointer zeroed, offset 76 set to fa and the converter
    // cleared.
    p[80] = 0;
    p[73] = 0;
    StreambufInit((std.z*)buf);
    *(int*)(p + 84) = 0;
    *(int*)(p + 76) = fa;
    *(int*)(p + 68) = 0;
    return result;
  }

  internal static void FileBufInit(std.ac* buf, _iobuf* _File, std.ac._Initfl _Which)
  {
    byte* p = (byte*)buf;
    // Offset 80 is 1 only for the _Openfl mode, which FileBufSetbuf also passes when it rebinds an
    // open file.
    p[80] = (byte)(_Which == std.ac._Initfl._Openfl ? 1 : 0);
    p[73] = 0;
    StreambufInit((std.z*)buf);
    if (_File != null)
    {
      // Uses the C runtime FILE layout: the current pointer at offset 0, the count at 4 and the
      // base at 8. Base, pointer and count are passed for both the get and the put side.
      sbyte** basePtr = (sbyte**)((byte*)_File + 8);
      int* count = (int*)((byte*)_File + 4);
      StreambufInit((std.z*)buf, basePtr, (sbyte**)_File, count, basePtr, (sbyte**)_File, count);
    }
    *(int*)(p + 84) = (int)_File;
    *(int*)(p + 76) = fa;
    *(int*)(p + 68) = 0;
  }

  /// <summary>
  /// Leaves the one-byte put-back slot and restores the saved get area from offsets 60 and 64. Both
  /// gptr and egptr are set to the saved end, so the restored area has nothing left to read.
  /// </summary>
  internal static void FileBufResetBack(std.ac* buf)
  {
    byte* p = (byte*)buf;
    if (StreambufEback((std.z*)buf) == (sbyte*)(p + 72))
    {
      sbyte* savedEnd = (sbyte*)*(int*)(p + 64);
      StreambufSetg((std.z*)buf, (sbyte*)*(int*)(p + 60), savedEnd, savedEnd);
    }
  }

  /// <summary>
  /// Switches the get area to the one-byte slot at offset 72; FileBufResetBack is the matching step
  /// that switches back.
  /// </summary>
  internal static void FileBufSetBack(std.ac* buf)
  {
    byte* p = (byte*)buf;
    sbyte* myChar = (sbyte*)(p + 72);
    // Saves the current area only when it is not already the slot. A repeated call would otherwise
    // overwrite the saved addresses with the slot's own addresses, and the original area would be
    // lost.
    if (StreambufEback((std.z*)buf) != myChar)
    {
      *(int*)(p + 60) = (int)StreambufEback((std.z*)buf);
      *(int*)(p + 64) = (int)StreambufEgptr((std.z*)buf);
    }
    // The area [72, 72, 73) makes exactly the one stored byte readable.
    StreambufSetg((std.z*)buf, myChar, myChar, (sbyte*)(p + 73));
  }

  /// <summary>
  /// ActDeactG7Step is shared by both entry points; the second argument is 1 to deactivate and 0 to
  /// activate.
  /// </summary>
  internal static uint DeactivateG7Step(CODE_GEN_MGT* pMgt)
  {
    return ActDeactG7Step(pMgt, 1);
  }

  internal static uint ActivateG7Step(CODE_GEN_MGT* pMgt)
  {
    return ActDeactG7Step(pMgt, 0);
  }

  internal static uint StoreIndexedBit_Fcn(CODE_GEN_MGT* pMgt)
  {
    // Uses bit 0 of byte 28 of the task record; the Not variant stores its inverse. For example,
    // byte 28 = 0x03 stores 1 here and 0 there.
    byte value = (byte)(((byte*)pMgt)[28] & 1);
    return StoreIndexedBit(pMgt, value);
  }

  internal static uint StoreNotIndexedBit_Fcn(CODE_GEN_MGT* pMgt)
  {
    byte value = (byte)(~((byte*)pMgt)[28] & 1);
    return StoreIndexedBit(pMgt, value);
  }

  /// <summary>
  /// Both immediate-parameter handlers return status 5 and ignore pMgt.
  /// </summary>
  internal static uint ReadImmediateFBParameter(CODE_GEN_MGT* pMgt)
  {
    return 5u;
  }

  internal static uint WriteImmediateFBParameter(CODE_GEN_MGT* pMgt)
  {
    return 5u;
  }

  internal static void ATVPowerProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void ATVJogProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void ATVMoveVelocityProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void ATVStopProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void ATVReadStatusProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void ATVReadMotionStateProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void ATVResetProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  /// <summary>
  /// Marks the read block as failed: flags 28 to 30 are cleared, byte 31 is set, the comm error
  /// goes into byte 20, the operation error is widened to an int at offset 24, and byte 0 is copied
  /// into byte 32.
  /// </summary>
  internal static void ReadVarSetError(ReadVarFb_struct* ReadVarFB, byte commError, byte operError)
  {
    byte* fb = (byte*)ReadVarFB;
    fb[28] = 0;
    fb[29] = 0;
    fb[30] = 0;
    fb[31] = 1;
    fb[20] = commError;
    *(int*)(fb + 24) = operError;
    fb[32] = fb[0];
  }

  internal static void WriteVarSetError(WriteVarFb_struct* WriteVarFB, byte commError, byte operError)
  {
    byte* fb = (byte*)WriteVarFB;
    fb[28] = 0;
    fb[29] = 0;
    fb[30] = 0;
    fb[31] = 1;
    fb[20] = commError;
    *(int*)(fb + 24) = operError;
    fb[32] = fb[0];
  }

  /// <summary>
  /// Same error pattern as ReadVarSetError, shifted 12 bytes further into the larger write/read
  /// block.
  /// </summary>
  internal static void WriteReadVarSetError(WriteReadVarFb_struct* WriteReadVarFB, byte commError, byte operError)
  {
    byte* fb = (byte*)WriteReadVarFB;
    fb[40] = 0;
    fb[41] = 0;
    fb[42] = 0;
    fb[43] = 1;
    fb[32] = commError;
    *(int*)(fb + 36) = operError;
    fb[44] = fb[0];
  }

  /// <summary>
  /// Same error pattern at this block's offsets, and it also clears the short at offset 24 before
  /// storing the comm error at 26.
  /// </summary>
  internal static void SendRecvMsgSetError(SendRecvMsgFb_struct* SendRecvMsgFB, byte commError, byte operError)
  {
    byte* fb = (byte*)SendRecvMsgFB;
    fb[32] = 0;
    fb[33] = 0;
    fb[34] = 0;
    fb[35] = 1;
    *(short*)(fb + 24) = 0;
    fb[26] = commError;
    *(int*)(fb + 28) = operError;
    fb[36] = fb[0];
  }

  internal static void FBProcessDummy(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  /// <summary>
  /// ReadWriteFbIndexed takes the direction as its second argument: 0 writes and 1 reads.
  /// </summary>
  internal static uint WriteFbIndexed(CODE_GEN_MGT* pMgt)
  {
    return ReadWriteFbIndexed(pMgt, 0u);
  }

  internal static uint ReadFbIndexed(CODE_GEN_MGT* pMgt)
  {
    return ReadWriteFbIndexed(pMgt, 1u);
  }

  /// <summary>
  /// Each FB*Fcn wrapper passes FBCommonFcn a different single-bit mask (1 through 128), so one
  /// shared routine serves all eight entry points.
  /// </summary>
  internal static uint FBCdFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 64);
  }

  internal static uint FBCuFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 128);
  }

  internal static uint FBInFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 32);
  }

  internal static uint FBUFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 16);
  }

  internal static uint FBIFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 8);
  }

  internal static uint FBOFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 4);
  }

  internal static uint FBRFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 2);
  }

  internal static uint FBSFcn(CODE_GEN_MGT* pMgt)
  {
    return FBCommonFcn(pMgt, 1);
  }

  /// <summary>
  /// The special-block handlers return fixed statuses: 2 here and 3 for the two SpecialFB2
  /// variants.
  /// </summary>
  internal static uint SpecialFB(CODE_GEN_MGT* pMgt)
  {
    return 2u;
  }

  internal static uint SpecialFB2Read(CODE_GEN_MGT* pMgt)
  {
    return 3u;
  }

  internal static uint SpecialFB2Write(CODE_GEN_MGT* pMgt)
  {
    return 3u;
  }

  internal static void FB_DATALOG_ProcessBLK(FB_PROCESSING* FBProcessing_p, CODE_GEN_MGT* pMgt)
  {
  }

  /// <summary>
  /// The low nibble of byte 16 picks the layout: 1 and the default case use 16-bit fields, while 3
  /// and 4 use 32-bit fields. In each case the preset at offset 0 is copied into offset 8.
  /// </summary>
  internal static void FCReset(RT_OBJ_FCD* @in)
  {
    byte* counter = (byte*)@in;
    switch (counter[16] & 15)
    {
      // Type 1 restores the value at offset 8 from the preset and zeroes the 16-bit field at
      // offset 4. For example, byte 16 = 0x21 lands here, because only the low nibble is tested.
      case 1:
        *(ushort*)(counter + 8) = *(ushort*)counter;
        *(short*)(counter + 4) = 0;
        break;
      // Type 3 zeroes both the 32-bit field at offset 4 and the one at offset 12.
      case 3:
        *(int*)(counter + 8) = *(int*)counter;
        *(int*)(counter + 4) = 0;
        *(int*)(counter + 12) = 0;
        break;
      // Type 4 loads the preset into all three 32-bit fields instead of zeroing them.
      case 4:
        {
          int preset = *(int*)counter;
          *(int*)(counter + 8) = preset;
          *(int*)(counter + 4) = preset;
          *(int*)(counter + 12) = preset;
        }
        break;
      default:
        {
          ushort preset = *(ushort*)counter;
          *(ushort*)(counter + 8) = preset;
          *(ushort*)(counter + 4) = preset;
        }
        break;
    }
  }

  /// <summary>
  /// Circular FIFO. The input word is at offset 0 and word slots start at offset 4, with the write
  /// index at 37 and the read index at 38. In byte 36, bit 32 means full and bit 16 means empty,
  /// and these flags tell the two cases apart when both indices are equal. Returns 1 when the FIFO
  /// was already full (nothing stored) or has just become full.
  /// </summary>
  internal static byte LoadF(RT_OBJ_R* rp, byte Length)
  {
    byte* r = (byte*)rp;
    if ((r[36] & 32) != 0)
    {
      return 1;
    }
    *(ushort*)(r + 4 + r[37] * 2) = *(ushort*)r;
    // 239 clears the empty bit, because a word has just been stored.
    byte flags = (byte)(r[36] & 239);
    r[36] = flags;
    byte writeIndex = (byte)(r[37] + 1);
    r[37] = writeIndex;
    // Wraps the write index. For example, with Length 4 and write index 3, the word goes into slot
    // 3 and the index becomes 0. If the read index is also 0, the full bit is set and 1 is
    // returned.
    if (writeIndex == Length)
    {
      r[37] = 0;
    }
    if (r[37] == r[38])
    {
      r[36] = (byte)(flags | 32);
      return 1;
    }
    return 0;
  }

  /// <summary>
  /// Takes the oldest word from the FIFO into offset 2. Returns 1 when the FIFO was already empty
  /// (offset 2 unchanged) or has just become empty.
  /// </summary>
  internal static byte UnloadF(RT_OBJ_R* rp, byte Length)
  {
    byte* r = (byte*)rp;
    byte flags = r[36];
    if ((flags & 16) != 0)
    {
      return 1;
    }
    byte readIndex = r[38];
    *(ushort*)(r + 2) = *(ushort*)(r + 4 + readIndex * 2);
    // 223 clears the full bit, because a slot has just been freed.
    flags = (byte)(flags & 223);
    r[36] = flags;
    readIndex = (byte)(readIndex + 1);
    r[38] = readIndex;
    if (readIndex == Length)
    {
      r[38] = 0;
    }
    // Equal indices after a read mean the FIFO is now empty, so bit 16 is set.
    if (r[37] == r[38])
    {
      r[36] = (byte)(flags | 16);
      return 1;
    }
    return 0;
  }

  /// <summary>
  /// LIFO pop. Offset 37 is the count, and the top word, at slot count - 1, goes into offset 2.
  /// Returns 1 when the stack was already empty or has just become empty.
  /// </summary>
  internal static byte UnloadL(RT_OBJ_R* rp)
  {
    byte* r = (byte*)rp;
    byte count = r[37];
    if (count == 0)
    {
      return 1;
    }
    count = (byte)(count - 1);
    r[37] = count;
    *(ushort*)(r + 2) = *(ushort*)(r + 4 + count * 2);
    byte flags = (byte)(r[36] & 223);
    r[36] = flags;
    if (count == 0)
    {
      r[36] = (byte)(flags | 16);
      return 1;
    }
    return 0;
  }

  /// <summary>
  /// LIFO push of the word at offset 0 into slot count. Refuses with 1 when the count already
  /// equals Length, and also returns 1 when this push fills the stack.
  /// </summary>
  internal static byte LoadL(RT_OBJ_R* rp, byte Length)
  {
    byte* r = (byte*)rp;
    byte count = r[37];
    if (count == Length)
    {
      return 1;
    }
    *(ushort*)(r + 4 + count * 2) = *(ushort*)r;
    count = (byte)(r[37] + 1);
    r[37] = count;
    byte flags = (byte)(r[36] & 239);
    r[36] = flags;
    if (count == Length)
    {
      r[36] = (byte)(flags | 32);
      return 1;
    }
    return 0;
  }

  internal static void FreqGenProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void HSCProcessBLK(FB_PROCESSING* FBPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void HSC_Initialize(byte bResetRt)
  {
  }

  internal static void HSCCaptureValueD(byte Instance)
  {
  }

  internal static void HSCFallback()
  {
  }

  internal static byte CheckHSCOutputMask(ushort Position)
  {
    return 0;
  }

  internal static uint PID_Sub(CODE_GEN_MGT* pMgt)
  {
    return 3u;
  }

  internal static void PostPIDs()
  {
  }

  internal static void PLSChangeP(byte instance)
  {
  }

  internal static void PLSChangeN(byte instance)
  {
  }

  internal static void PLSChangeND(byte instance)
  {
  }

  internal static void PLSProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOPowerChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangePos(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangeVel(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangeAcc(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangeDec(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangeJerk(byte Instance)
  {
  }

  internal static void PTOMoveAbsChangeBuffMode(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeDis(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeVel(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeAcc(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeDec(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeJerk(byte Instance)
  {
  }

  internal static void PTOMoveRelChangeBuffMode(byte Instance)
  {
  }

  internal static void PTOHaltChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOHaltChangeDec(byte Instance)
  {
  }

  internal static void PTOHaltChangeBuffMode(byte Instance)
  {
  }

  internal static void PTOHaltChangeJerk(byte Instance)
  {
  }

  internal static void PTOSetPosChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOSetPosChangePos(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeVel(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeAcc(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeDec(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeJerk(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeDir(byte Instance)
  {
  }

  internal static void PTOMoveVelChangeBuffMode(byte Instance)
  {
  }

  internal static void PTOHomeChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOHomeChangeMode(byte Instance)
  {
  }

  internal static void PTOHomeChangePos(byte Instance)
  {
  }

  internal static void PTOHomeChangeDir(byte Instance)
  {
  }

  internal static void PTOHomeChangeHighVel(byte Instance)
  {
  }

  internal static void PTOHomeChangeLowVel(byte Instance)
  {
  }

  internal static void PTOHomeChangeAcc(byte Instance)
  {
  }

  internal static void PTOHomeChangeDec(byte Instance)
  {
  }

  internal static void PTOHomeChangeJerk(byte Instance)
  {
  }

  internal static void PTOHomeChangeOffset(byte Instance)
  {
  }

  internal static void PTOStopChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOStopChangeDec(byte Instance)
  {
  }

  internal static void PTOStopChangeJerk(byte Instance)
  {
  }

  internal static void PTOReadVelChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOReadPosChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOReadStatusChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOReadParamChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOReadParamChangeParamNb(byte Instance)
  {
  }

  internal static void PTOWriteParamChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOWriteParamChangeParamNb(byte Instance)
  {
  }

  internal static void PTOWriteParamChangeParamVal(byte Instance)
  {
  }

  internal static void PTOTouchProbeChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOTouchProbeChangeFirstPos(byte Instance)
  {
  }

  internal static void PTOTouchProbeChangeLastPos(byte Instance)
  {
  }

  internal static void PTOAbortTriggerChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOReadAxisErrorChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOResetChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOReadMotionStateChangeAxisNb(byte Instance)
  {
  }

  internal static void PTOAbortTriggerProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOReadActualPositionProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOReadActualVelocityProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOReadAxisErrorProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOReadMotionStateProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOReadParameterProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOReadStatusProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOResetProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOTouchProbeProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOWriteParameterProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOSetPositionProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOPowerProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOHomeProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOMoveAbsoluteProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOMoveRelativeProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOMoveVelocityProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOStopProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOHaltProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PTOMotionTaskProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  internal static void PWMChangeP(byte instance)
  {
  }

  internal static void PWMChangeR(byte instance)
  {
  }

  internal static void PWMProcessBLK(FB_PROCESSING* pFbPtr, CODE_GEN_MGT* pMgt)
  {
  }

  /// <summary>
  /// Checks a schedule filled by InitRuntimeFromConfig. Shorts 0-1 and 2-3 are month/day pairs
  /// checked against year 0, shorts 5-6 and 7-8 are hour/minute pairs, and short 4 is a day mask
  /// that must fit in 7 bits (below 128).
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsScheduleBlockValid(RT_OBJ_SB_VER2* rt)
  {
    short* schedule = (short*)rt;
    return IsDateValid(0, schedule[0], schedule[1]) == 0
      && IsDateValid(0, schedule[2], schedule[3]) == 0
      && IsTimeValid(schedule[5], schedule[6], 0) == 0
      && IsTimeValid(schedule[7], schedule[8], 0) == 0
      && (ushort)schedule[4] < 128u;
  }

  /// <summary>
  /// Dates and times are compared as packed values high*256+low, and the current values arrive as
  /// BCD words with the high byte first. If the end date is before the start date, the range wraps
  /// across the year. For example, start 11/01 (2817) and end 02/15 (527) accept 12/25 (3097)
  /// because 3097 &gt;= 2817.
  /// </summary>
  internal static byte IsScheduleBlockActive(RT_OBJ_SB_VER2* rt, ushort SWMonthDate, ushort SWHrsMins, ushort SWDow)
  {
    short* schedule = (short*)rt;
    uint startDate = (uint)(schedule[0] * 256 + schedule[1]);
    uint endDate = (uint)(schedule[2] * 256 + schedule[3]);
    uint currentDate = (uint)ConvertBCDToInt((byte)SWMonthDate) + (uint)(ConvertBCDToInt((byte)(SWMonthDate >> 8)) * 256);
    bool inDateRange = endDate < startDate
      ? currentDate >= startDate || currentDate <= endDate
      : currentDate >= startDate && currentDate <= endDate;
    if (!inDateRange)
    {
      return 0;
    }
    uint endTime = (uint)(schedule[7] * 256 + schedule[8]);
    uint startTime = (uint)(schedule[5] * 256 + schedule[6]);
    uint currentTime = (uint)ConvertBCDToInt((byte)SWHrsMins) + (uint)(ConvertBCDToInt((byte)(SWHrsMins >> 8)) * 256);
    // SWDow 0 maps to day index 6 and every other value maps to SWDow - 1. The day before index 0
    // is index 6, so the week wraps.
    uint dayIndex = SWDow == 0 ? 6u : SWDow - 1u;
    uint previousDayIndex = dayIndex == 0u ? 6u : dayIndex - 1u;
    uint days = (uint)schedule[4];
    bool activeToday = ((1u << (int)dayIndex) & days) != 0u;
    bool activeYesterday = ((1u << (int)previousDayIndex) & days) != 0u;
    // An end time before the start time spans midnight. For example, 22:00 to 06:00 with only
    // index 4 set is active on day 4 from 22:00, and on day 5 before 06:00 through the yesterday
    // bit. If start and end are both 0, the whole day is active; equal nonzero times never are.
    if (endTime < startTime && (activeToday && currentTime >= startTime || activeYesterday && currentTime < endTime)
      || endTime > startTime && activeToday && currentTime >= startTime && currentTime < endTime
      || endTime == startTime && endTime == 0u && activeToday)
    {
      return 1;
    }
    return 0;
  }

  /// <summary>
  /// Config bytes 2 to 10 are BCD and are decoded in order, except byte 6, the day mask, which is
  /// copied unchanged; bytes 0 and 1 are not read.
  /// </summary>
  internal static void InitRuntimeFromConfig(RT_OBJ_SB_VER2* rt, CF_OBJ_SB* cf)
  {
    short* schedule = (short*)rt;
    byte* config = (byte*)cf;
    schedule[0] = (short)ConvertBCDToInt(config[2]);
    schedule[1] = (short)ConvertBCDToInt(config[3]);
    schedule[2] = (short)ConvertBCDToInt(config[4]);
    schedule[3] = (short)ConvertBCDToInt(config[5]);
    schedule[4] = config[6];
    schedule[5] = (short)ConvertBCDToInt(config[7]);
    schedule[6] = (short)ConvertBCDToInt(config[8]);
    schedule[7] = (short)ConvertBCDToInt(config[9]);
    schedule[8] = (short)ConvertBCDToInt(config[10]);
  }

  internal static void SendRecvSmsProcess(SendRecvSmsFb_struct* pSendRecvSmsFB)
  {
    byte* fb = (byte*)pSendRecvSmsFB;
    // When bytes 1 and 29 are both set, the run in progress is cleared, 2 is written to the short
    // at offset 22, and hd and hf are moved to 6 and 8.
    if (fb[1] != 0 && fb[29] != 0)
    {
      fb[28] = 0;
      fb[29] = 0;
      fb[31] = 0;
      *(short*)(fb + 22) = 2;
      *(int*)(fb + 24) = 0;
      hd = 6;
      hf = 8;
    }
    // With byte 0 clear, outputs and hd/hf are reset, but only when byte 29 is clear; a run that
    // is still active is left alone.
    if (fb[0] == 0)
    {
      if (fb[29] == 0)
      {
        fb[28] = 0;
        fb[29] = 0;
        fb[30] = 0;
        fb[31] = 0;
        *(short*)(fb + 22) = 0;
        *(int*)(fb + 24) = 0;
        hd = 0;
        hf = 0;
      }
    }
    else if (fb[32] == 0 && fb[29] == 0)
    {
      fb[28] = 0;
      fb[29] = 1;
      fb[30] = 0;
      fb[31] = 0;
      *(short*)(fb + 22) = 0;
      *(int*)(fb + 24) = 0;
      byte requestMode = fb[2];
      // Byte 2 selects the path: 0 arms hf only while hd is 0, and 1 arms hd only while hf is 0,
      // so the two paths never start together.
      if (requestMode == 0)
      {
        if (hd == 0)
        {
          hf = 1;
        }
      }
      else if (requestMode == 1 && hf == 0)
      {
        hd = 1;
      }
    }
    byte mode = fb[2];
    bool sendStateHandled = false;
    // For mode 1, hd 5 sets the byte 28 result and hd 7 sets the byte 31 error; either one ends
    // the run by clearing byte 29.
    if (mode == 1)
    {
      if (hd == 5)
      {
        fb[28] = 1;
        fb[29] = 0;
        sendStateHandled = true;
      }
      else if (hd == 7)
      {
        fb[28] = 0;
        fb[29] = 0;
        fb[31] = 1;
        sendStateHandled = true;
      }
    }
    else if (mode == 0)
    {
      if (hf == 6)
      {
        fb[28] = 1;
        fb[29] = 0;
      }
      else if (hf == 7)
      {
        fb[28] = 0;
        fb[29] = 0;
        fb[31] = 1;
      }
    }
    // && binds tighter than ||, so hf 12 sets byte 30 even when sendStateHandled is true, while hd
    // 10 sets it only when that flag is false.
    if (!sendStateHandled && hd == 10 || hf == 12)
    {
      fb[30] = 1;
    }
  }

  internal static uint Dummy_Fcn(CODE_GEN_MGT* pMgt)
  {
    return 0u;
  }

  /// <summary>
  /// GetOneOperand returns how many bytes it consumed, so the second operand is decoded right after
  /// the first. The total is returned, for example 4 + 6 = 10 bytes.
  /// </summary>
  internal static uint Get2Operands(ushort* wOperandPtr, OPERAND* op1, OPERAND* op2)
  {
    uint size = GetOneOperand(wOperandPtr, op1);
    return GetOneOperand((ushort*)((byte*)wOperandPtr + size), op2) + size;
  }

  /// <summary>
  /// The first word holds two type bytes: the low byte goes to op1 and the high byte to op2. The
  /// extra 2 counts that word, for example types 0x0302 give op1 type 2 and op2 type 3.
  /// </summary>
  internal static uint Get2Types2Operands(ushort* wOperandPtr, OPERAND* op1, OPERAND* op2)
  {
    ushort types = *wOperandPtr;
    ((byte*)op1)[8] = (byte)types;
    ((byte*)op2)[8] = (byte)(types >> 8);
    ushort* operands = wOperandPtr + 1;
    uint size = GetOneOperand(operands, op1);
    return size + GetOneOperand((ushort*)((byte*)operands + size), op2) + 2u;
  }

  internal static uint Get2Types3Operands(ushort* wOperandPtr, OPERAND* op1, OPERAND* op2, OPERAND* op3)
  {
    ushort types = *wOperandPtr;
    wOperandPtr++;
    ((byte*)op1)[8] = 255;
    ((byte*)op2)[8] = (byte)types;
    ((byte*)op3)[8] = (byte)(types >> 8);
    uint firstSize = GetOneOperand(wOperandPtr, op1);
    wOperandPtr = (ushort*)((byte*)wOperandPtr + firstSize);
    uint secondSize = GetOneOperand(wOperandPtr, op2);
    return firstSize + (GetOneOperand((ushort*)((byte*)wOperandPtr + secondSize), op3) + secondSize) + 2u;
  }

  internal static void commActiveReset(COMM_PORT commPort)
  {
  }

  /// <summary>
  /// When bit 7 of the first byte is set, byte 2 is copied into *exception and 1 is returned;
  /// otherwise *exception is left untouched.
  /// </summary>
  internal static uint commModbusCheckException(byte* pBuffer, uint* exception)
  {
    if ((*pBuffer & 128) == 0)
    {
      return 0u;
    }
    *exception = pBuffer[2];
    return 1u;
  }

  internal static byte IsEthernetPlc()
  {
    // Returns 1 only when bHwWithEth is nonzero and gcInitialAdjustFinish is also nonzero.
    return (byte)(bHwWithEth != 0u && gcInitialAdjustFinish != 0 ? 1 : 0);
  }

  internal static void EipFallback()
  {
  }

  internal static void ERR_LogError(byte level, byte context, ushort errorcode, ushort Priority)
  {
  }

  internal static byte CmpErrorMngt(byte StateComp, byte* ErrorComp)
  {
    // Raises the state by one up to 5 and then holds it; values of 5 or more come back unchanged,
    // for example 3 becomes 4 and 7 stays 7. ErrorComp is not used.
    return StateComp < 5 ? (byte)(StateComp + 1) : StateComp;
  }

  /// <summary>
  /// Frames the ASCII buffer at offset 678, whose length is the int at offset 128. When byte 150 is
  /// set, the start character from byte 145 is added in front and up to two end characters from
  /// bytes 146 and 147 are added at the end.
  /// </summary>
  internal static void asciiTransmitFrame(COMMS_PORT* ptrPortRT)
  {
    byte* port = (byte*)ptrPortRT;
    byte* frame = port + 678;
    if (port[145] != 0 && port[150] != 0)
    {
      // Shifts from the last byte down to the first, so no byte is overwritten before it is moved.
      // A 3-byte frame becomes 4 bytes here and at most 6 after the end characters.
      for (uint index = (uint)*(int*)(port + 128); index > 0u; index--)
      {
        frame[index] = frame[index - 1];
      }
      frame[0] = port[145];
      *(int*)(port + 128) += 1;
    }
    if (port[150] != 0)
    {
      byte firstEndChar = port[146];
      if (firstEndChar != 0)
      {
        frame[*(int*)(port + 128)] = firstEndChar;
        *(int*)(port + 128) += 1;
        // The second end character is added only when the first one is configured.
        byte secondEndChar = port[147];
        if (secondEndChar != 0)
        {
          frame[*(int*)(port + 128)] = secondEndChar;
          *(int*)(port + 128) += 1;
        }
      }
    }
  }

  internal static void commsProcessMessage(COMMS_PORT* ptrPortRT)
  {
    // Byte 9 selects the protocol: 2 is ASCII, 3 and 4 are Modbus; any other value is ignored.
    int protocol = ((byte*)ptrPortRT)[9];
    if (protocol == 2)
    {
      asciiProcessFrame(ptrPortRT);
    }
    else if (protocol == 3 || protocol == 4)
    {
      modbusProcessFrame(ptrPortRT);
    }
  }

  /// <summary>
  /// Prepares the port for the next frame by clearing the length at offset 4, byte 156 and the
  /// state at offset 0, then setting the protocol-specific fields.
  /// </summary>
  internal static void commsReset(COMMS_PORT* ptrPortRT)
  {
    byte* port = (byte*)ptrPortRT;
    *(int*)(port + 4) = 0;
    switch (port[9])
    {
      case 2:
        *(int*)(port + 136) = port[145] != 0 ? 0 : 1;
        break;
      case 3:
        *(ushort*)(port + 158) = 65535;
        break;
      case 4:
        *(int*)(port + 136) = 0;
        break;
    }
    port[156] = 0;
    *(int*)port = 0;
  }

  internal static void exch3ListInstruction(EXCH_LI ExchStack)
  {
    // ExchStack is not used; the call only checks activity on port 3.
    msg3CheckActive(COMM_PORT.COMM_PORT_3);
  }

  internal static void modbusTransmitFrame(COMMS_PORT* ptrPortRT, MODBUS_STRUCT* pModbusFrame, uint size)
  {
    int protocol = ((byte*)ptrPortRT)[9];
    if (protocol == 3)
    {
      modbusRtuTransmitFrame(ptrPortRT, pModbusFrame, size);
    }
    else if (protocol == 4)
    {
      modbusAsciiTransmitFrame(ptrPortRT, pModbusFrame, size);
    }
  }

  internal static void UsbProcessFrame(COMMS_PORT* ptrPortRT)
  {
    byte* port = (byte*)ptrPortRT;
    // A nonzero word at offset 158 makes the frame count as rejected (counter at 1200) and resets
    // the port. Good frames are counted at 1198.
    if (*(ushort*)(port + 158) == 0)
    {
      (*(ushort*)(port + 1198))++;
      uint responseLength = ModbusProcessFunction(ptrPortRT);
      // The response is sent only when there is data and the address byte at offset 166 is
      // nonzero; the 2 added to the length covers the address and function bytes.
      if (responseLength != 0u && port[166] != 0)
      {
        *(int*)(port + 4) = (int)responseLength + 2;
        usbModbusResponse(ptrPortRT);
      }
    }
    else
    {
      (*(ushort*)(port + 1200))++;
      commsReset(ptrPortRT);
    }
  }

  /// <summary>
  /// Handles three cases. If offset 112 is set, a reply already stored at offset 678 is sent. If
  /// the frame passes its check, it is answered. Otherwise it is counted at 1200 and dropped. Byte
  /// 124 is cleared on every call.
  /// </summary>
  internal static void SerialSlaveProcessFrame(COMMS_PORT* ptrPortRT)
  {
    byte* port = (byte*)ptrPortRT;
    if (*(int*)(port + 112) != 0)
    {
      *(int*)(port + 112) = 0;
      *(int*)port = 5;
      // Sends the pending reply using the protocol in byte 9, and sets state 5 before
      // transmitting.
      uint size = (uint)*(int*)(port + 128);
      MODBUS_STRUCT* frame = (MODBUS_STRUCT*)(port + 678);
      int protocol = port[9];
      if (protocol == 3)
      {
        modbusRtuTransmitFrame(ptrPortRT, frame, size);
      }
      else if (protocol == 4)
      {
        modbusAsciiTransmitFrame(ptrPortRT, frame, size);
      }
    }
    else if (*(ushort*)(port + 158) == 0 && (uint)*(int*)(port + 4) < 256u)
    {
      uint length = (uint)*(int*)(port + 4);
      (*(ushort*)(port + 1198))++;
      byte slaveAddress = port[11];
      byte address = port[166];
      // A frame is accepted only when this port has a nonzero slave address and the frame's
      // address matches it or is 0 or 248. Accepted frames are counted at 1204 and address-0
      // frames also at 1206.
      if (slaveAddress != 0 && (address == slaveAddress || address == 0 || address == 248))
      {
        (*(ushort*)(port + 1204))++;
        if (address == 0)
        {
          (*(ushort*)(port + 1206))++;
        }
        byte function = port[167];
        // Frames whose function equals byte 124, or whose function already has bit 7 set, are
        // dropped without processing.
        if (port[124] != function && (function & 128) == 0)
        {
          *(int*)(port + 4) = (int)length - 2;
          uint responseLength = ModbusProcessFunction(ptrPortRT);
          // ModbusProcessFunction sets bit 7 of the function byte when it builds an exception;
          // such replies are counted at 1202.
          if ((port[167] & 128) != 0)
          {
            (*(ushort*)(port + 1202))++;
          }
          if (port[166] != 0 && responseLength > 0u)
          {
            uint frameLength = responseLength + 2u;
            *(int*)(port + 4) = (int)frameLength;
            // The reply is sent only while offset 120 is zero. Otherwise the length is stored but
            // the frame is neither sent nor reset.
            if (*(int*)(port + 120) == 0)
            {
              *(int*)port = 3;
              modbusTransmitFrame(ptrPortRT, (MODBUS_STRUCT*)(port + 160), frameLength);
            }
          }
          else
          {
            commsReset(ptrPortRT);
          }
        }
        else
        {
          commsReset(ptrPortRT);
        }
      }
      else
      {
        commsReset(ptrPortRT);
      }
    }
    else
    {
      (*(ushort*)(port + 1200))++;
      commsReset(ptrPortRT);
    }
    port[124] = 0;
  }

  internal static void MasterCheckResponse(COMMS_PORT* ptrPortRT)
  {
    byte* port = (byte*)ptrPortRT;
    // A good frame from an address other than the one at offset 116 resets the port and sets state
    // 4. Otherwise nt runs, provided offset 120 is zero.
    if (*(ushort*)(port + 158) == 0 && (uint)*(int*)(port + 4) < 256u && port[166] != (sbyte)port[116])
    {
      commsReset(ptrPortRT);
      *(int*)port = 4;
    }
    else if (*(int*)(port + 120) == 0)
    {
      nt(ptrPortRT);
    }
  }

  /// <summary>
  /// Works on the frame at offset 166, which holds the address byte, then the function byte, then
  /// the data. It returns the reply data length, to which callers add 2.
  /// </summary>
  internal static uint ModbusProcessFunction(COMMS_PORT* ptrPortRT)
  {
    byte* port = (byte*)ptrPortRT;
    MODBUS_SERIAL_STRUCT* message = (MODBUS_SERIAL_STRUCT*)(port + 166);
    byte count = (byte)(*(int*)(port + 4) - 2);
    byte commPort = port[8];
    // On any port other than 3, address 0 gets no reply. Read functions then skip their work and
    // return count unchanged, while write functions still run.
    bool noResponse = commPort != 3 && port[166] == 0;
    switch (port[167])
    {
      case 1:
      case 2:
        if (!noResponse)
        {
          count = modbusReadInternalBits(message, count);
        }
        return count;
      case 3:
      case 4:
        if (!noResponse)
        {
          count = modbusReadInternalWords(message, count);
        }
        return count;
      case 5:
        return modbusWriteInternalBit(message, count);
      case 6:
        return modbusWriteInternalWord(message, count);
      case 8:
        if (!noResponse)
        {
          count = modbusDiagnostics(message, (COMM_PORT)commPort, count);
        }
        return count;
      case 15:
        return modbusWriteInternalBits(message, count);
      case 16:
        return modbusWriteInternalWords(message, count);
      case 23:
        if (!noResponse)
        {
          count = modbusReadWriteInternalWords(message, count);
        }
        return count;
      case 43:
        return modbusProcessFunction43(message, count);
      // Functions 68 and 105 return count unchanged without touching the frame.
      case 68:
      case 105:
        return count;
      case 90:
        if (!noResponse)
        {
          count = umasProcessFrame(port + 168, count);
        }
        return count;
    }
    // Any other function code becomes exception 1. For example, function 65 turns into 193 with
    // code 1 in byte 168 and a data length of 1.
    if (!noResponse)
    {
      port[167] |= 128;
      port[168] = 1;
      count = 1;
    }
    return count;
  }

  /// <summary>
  /// Byte 1 is the function code, because byte 0 is the address. Setting bit 7 and putting the code
  /// in byte 2 gives a one-byte exception payload, hence the return value of 1.
  /// </summary>
  internal static byte modbusError(MODBUS_SERIAL_STRUCT* ptrMsg, byte errorcode)
  {
    byte* message = (byte*)ptrMsg;
    message[1] |= 128;
    message[2] = errorcode;
    return 1;
  }

  /// <summary>
  /// The byte sum of the message is negated in two's complement, so the message bytes plus the LRC
  /// add up to 0 mod 256. For example, 0x01 and 0x03 sum to 4, giving 0xFC.
  /// </summary>
  internal static byte ComputeLrc(byte* msg, ushort len)
  {
    byte sum = 0;
    while (len != 0)
    {
      len--;
      sum = (byte)(sum + *msg);
      msg++;
    }
    return (byte)(-sum);
  }

  /// <summary>
  /// Copies bits start to stop-1. On write (read 0), the source is packed from bit 0 and the
  /// destination starts at bit start &amp; 7. On read, the source starts at start &amp; 7 and the
  /// destination from bit 0. Both pointers must already address the byte holding the first bit,
  /// because only start &amp; 7 is used here.
  /// </summary>
  internal static byte ReadOrWriteMemBits(ushort start, ushort stop, byte* src_ptr, byte* dest_ptr, byte read)
  {
    byte sourceMask = 1;
    byte destinationMask = (byte)(1 << (start & 7));
    if (read != 0)
    {
      sourceMask = destinationMask;
      destinationMask = 1;
    }
    byte byteCount = 0;
    for (ushort bit = start; bit < stop; bit++)
    {
      // On read, each new destination byte is zeroed before it is filled and counted. For example,
      // start 5 and stop 15 copy 10 bits into 2 bytes and return 2; a write always returns 0.
      if (read != 0 && destinationMask == 1)
      {
        *dest_ptr = 0;
        byteCount = (byte)(byteCount + read);
      }
      if ((*src_ptr & sourceMask) != 0)
      {
        *dest_ptr |= destinationMask;
      }
      else
      {
        *dest_ptr = (byte)(~destinationMask & *dest_ptr);
      }
      sourceMask = (byte)(sourceMask << 1);
      if (sourceMask == 0)
      {
        sourceMask = 1;
        src_ptr++;
      }
      destinationMask = (byte)(destinationMask << 1);
      if (destinationMask == 0)
      {
        destinationMask = 1;
        dest_ptr++;
      }
    }
    return byteCount;
  }

  internal static byte modbusDiagnostics(MODBUS_SERIAL_STRUCT* ptrMsg, COMM_PORT commPort, byte count)
  {
    byte* message = (byte*)ptrMsg;
    // The sub-function is big-endian in bytes 2 and 3. Sub-function 0 echoes the request. 10 to 18
    // are accepted only when the data word is 0, for example 0x000B with data 0x0000 echoes, and
    // otherwise give exception 3. All other sub-functions give exception 1.
    ushort subFunction = (ushort)(message[2] * 256 + message[3]);
    if (subFunction == 0)
    {
      return count;
    }
    if (subFunction >= 10 && subFunction <= 18)
    {
      if (message[4] == 0 && message[5] == 0)
      {
        return count;
      }
      return modbusError(ptrMsg, 3);
    }
    return modbusError(ptrMsg, 1);
  }

  internal static byte modbusProcessFunction43(MODBUS_SERIAL_STRUCT* ptrMsg, byte count)
  {
    // data starts after the address and function bytes, so data[0] is the Modbus
    // encapsulated-interface type; only 14 (device identification) is handled.
    byte* data = (byte*)ptrMsg + 2;
    byte error;
    if (data[0] != 14)
    {
      error = 1;
    }
    else if (count != 3)
    {
      error = 3;
    }
    else
    {
      // Objects are written from data + 6, after six header bytes. data[5] counts the objects
      // actually written.
      byte* objects = data + 6;
      data[5] = 0;
      byte readCode = data[1];
      if (readCode >= 1 && readCode <= 3)
      {
        byte length = 6;
        // A starting object id above 2 restarts at 0. Ids up to 2 are then read in order, and
        // objects of size 0 add nothing to the length or the count.
        if (data[2] > 2)
        {
          data[2] = 0;
        }
        while (data[2] < 3)
        {
          byte objectSize = modbusReadDeviceIdentification(data[2], objects);
          if (objectSize > 0)
          {
            data[5]++;
          }
          length = (byte)(length + objectSize);
          objects += objectSize;
          data[2]++;
        }
        // The object-id byte is overwritten with 129, and the two bytes after it are cleared, so
        // the reply header is complete.
        data[2] = 129;
        data[3] = 0;
        data[4] = 0;
        return length;
      }
      if (readCode == 4)
      {
        byte objectId = data[2];
        if (objectId < 3)
        {
          // Read code 4 returns exactly one object, for example object 1 of 10 bytes gives length
          // 16. Ids of 3 or more give exception 2.
          byte length = (byte)(modbusReadDeviceIdentification(objectId, objects) + 6);
          data[2] = 129;
          data[3] = 0;
          data[4] = 0;
          data[5] = 1;
          return length;
        }
        error = 2;
      }
      else
      {
        error = 3;
      }
    }
    return modbusError(ptrMsg, error);
  }

  internal static void modbusRtuTransmitFrame(COMMS_PORT* ptrPortRT, MODBUS_STRUCT* pModbusFrame, uint size)
  {
    // The CRC covers size bytes starting 6 bytes into the frame, seeded with 65535, and is
    // appended low byte first. The buffer must have two free bytes after size.
    byte* frame = (byte*)pModbusFrame + 6;
    ushort crc = 65535;
    ushort index = 0;
    while (index < size)
    {
      crc = CKS_Crc16(crc, frame[index]);
      index++;
    }
    frame[index] = (byte)crc;
    frame[(ushort)(index + 1)] = (byte)(crc >> 8);
  }

  internal static void MbTcpMappingFallback()
  {
  }

  internal static void FBProcessMsg(FB_PROCESSING* ptrFBProcessing, CODE_GEN_MGT* pMgt)
  {
    byte* fb = (byte*)ptrFBProcessing;
    byte channel = fb[3];
    // Bit 1 of byte 4 requests a reset of the channel in byte 3. Channel 3 uses msg3Reset, and any
    // other channel goes through msgReset with channel - 1. Channels other than 1 and 3 are
    // treated as channel 2.
    if ((fb[4] & 2) != 0)
    {
      if (channel == 3)
      {
        msg3_bit_reset = true;
        msg3Reset(COMM_PORT.COMM_PORT_3);
      }
      else
      {
        if (channel == 1)
        {
          msg1_bit_reset = true;
        }
        else
        {
          msg2_bit_reset = true;
        }
        msgReset((COMM_PORT)(fb[3] - 1));
      }
    }
    else if (channel == 3)
    {
      msg3_bit_reset = false;
    }
    else if (channel == 1)
    {
      msg1_bit_reset = false;
    }
    else
    {
      msg2_bit_reset = false;
    }
  }

  internal static uint GetRandomFWcode()
  {
    return iv;
  }

  /// <summary>
  /// Rebuilds iu from global_protect_flags every time: bit 0 is the upload lock and bit 4 the
  /// download lock. Unlocks done earlier through UnlockUpload or UnlockDownload are lost on the
  /// next call.
  /// </summary>
  internal static void LockApp()
  {
    iu = 0;
    if ((global_protect_flags & 1) != 0)
    {
      iu = 1;
    }
    if ((global_protect_flags & 16) != 0)
    {
      iu = (byte)(iu | 16);
    }
  }

  internal static uint IsUploadLocked()
  {
    return iu & 1u;
  }

  internal static void UnlockUpload()
  {
    // 254 clears only bit 0, and UnlockDownload's 239 clears only bit 4, so each unlock leaves the
    // other lock as it was.
    iu = (byte)(iu & 254);
  }

  internal static uint IsDownloadLocked()
  {
    return (uint)iu >> 4 & 1u;
  }

  internal static void UnlockDownload()
  {
    iu = (byte)(iu & 239);
  }

  /// <summary>
  /// Type 0 is passed to GetAppInfo. Types 16 and 32 return the fixed values 1 and 2, and any other
  /// type returns 134, the same status the I/O routines use for rejected requests.
  /// </summary>
  internal static byte GetAppInfoEx(void* ptrData, byte appType)
  {
    switch (appType)
    {
      case 0:
        return GetAppInfo(ptrData);
      case 16:
        return 1;
      case 32:
        return 2;
    }
    return 134;
  }

  /// <summary>
  /// Table layout: offset 0 points to the uint entries, 4 is the limit, 8 the delta, 12 the entry
  /// count, 14 selects add or subtract, and 15 excludes entries equal to the limit.
  /// </summary>
  internal static void AdjustPointerTable(MODIFY_PTR_TABLE* ptrModTable)
  {
    byte* table = (byte*)ptrModTable;
    byte increase = table[14];
    ushort count = *(ushort*)(table + 12);
    uint* entry = (uint*)*(int*)table;
    while (count != 0)
    {
      uint limit = *(uint*)(table + 4);
      uint value = *entry;
      // For example, with limit 0x1000, delta 0x20 and add selected, an entry of 0x1000 becomes
      // 0x1020 when byte 15 is 0 and stays unchanged when it is 1. An entry of 0x0FFF is never
      // moved.
      if (value > limit || value == limit && table[15] == 0)
      {
        if (increase != 0)
        {
          *entry = (uint)(*(int*)(table + 8) + (int)value);
        }
        else
        {
          *entry = (uint)((int)value - *(int*)(table + 8));
        }
      }
      entry++;
      count--;
    }
  }

  internal static int IsDateValid(int year, int month, int day)
  {
    int result = 0;
    // Years from 2000 on are reduced to two digits, for example 2024 becomes 24. 1999 stays 1999
    // and fails with code 1.
    int shortYear = year >= 2000 ? year - 2000 : year;
    // The uint casts make negative values huge, so they fail the same range checks. oi still gets
    // the original year, not shortYear.
    if ((uint)shortYear > 99u)
    {
      result = 1;
    }
    else if ((uint)(month - 1) > 11u)
    {
      result = 2;
    }
    else if ((uint)(day - 1) > 30u)
    {
      result = 3;
    }
    else if (oi(day, month, year) == 0)
    {
      result = 8;
    }
    return result;
  }

  /// <summary>
  /// Returns 0 when valid, or 5, 6 or 7 for the first of hour, minute or second out of range; the
  /// uint casts reject negative values.
  /// </summary>
  internal static int IsTimeValid(int hour, int minute, int second)
  {
    int result = 0;
    if ((uint)hour > 23u)
    {
      result = 5;
    }
    else if ((uint)minute > 59u)
    {
      result = 6;
    }
    else if ((uint)second > 59u)
    {
      result = 7;
    }
    return result;
  }

  /// <summary>
  /// Square-and-multiply. Products are taken in ulong so the 32-bit operands cannot overflow before
  /// the modulo. For example, 3^5 mod 7: exponent 101b gives result 3, then base 2, then 4, and
  /// result 3*4 % 7 = 5. An exponent of 0 returns 1 even when modulus is 1.
  /// </summary>
  internal static uint ModPow(uint @base, uint exponent, uint modulus)
  {
    uint result = 1u;
    while (exponent > 0u)
    {
      if ((exponent & 1u) != 0u)
      {
        result = (uint)((ulong)result * @base % modulus);
      }
      @base = (uint)((ulong)@base * @base % modulus);
      exponent >>= 1;
    }
    return result;
  }

  /// <summary>
  /// Both key functions use the same modulus. Since (2^a)^b equals (2^b)^a mod that value, each
  /// side gets the same key from its own private key and the other side's public key.
  /// </summary>
  internal static uint GetPublicKey(uint privateKey)
  {
    return ModPow(2u, privateKey, 4294956167u);
  }

  internal static uint GetEncryptionKey(uint privateKey, uint remotePublicKey)
  {
    return ModPow(remotePublicKey, privateKey, 4294956167u);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool StringInside(std.s* str, sbyte* _Ptr)
  {
    if (_Ptr == null)
    {
      return false;
    }
    byte* s = (byte*)str;
    // The same capacity rule as StringTidy picks heap or inline storage. The pointer counts as
    // inside only within [data, data + length); the terminator position does not count.
    sbyte* data = (uint)*(int*)(s + 20) >= 16u ? (sbyte*)*(int*)s : (sbyte*)s;
    return _Ptr >= data && data + *(int*)(s + 16) > _Ptr;
  }

  internal static void timeBase(void* dummy)
  {
    while (true)
    {
      // Waits without timeout and clears the event by hand before sleeping. A retrigger that
      // arrives during the 50 ms sleep keeps the event set, so the next wait returns at once and
      // produces another pulse. The loop never returns.
      WaitForSingleObject(retriggerTimeBase, uint.MaxValue);
      ResetEvent(retriggerTimeBase);
      Sleep(50u);
      SetEvent(setTimeBase);
    }
  }

  internal static void timerPC(void* dummy)
  {
    while (true)
    {
      // Same pattern as timeBase: each retrigger produces one setTimerEvent signal 50 ms later.
      WaitForSingleObject(retriggerTimerEvent, uint.MaxValue);
      ResetEvent(retriggerTimerEvent);
      Sleep(50u);
      SetEvent(setTimerEvent);
    }
  }

  internal static void timerRTC(void* dummy)
  {
    while (true)
    {
      // Same pattern with a 1000 ms delay, signalling setTimerRTC.
      WaitForSingleObject(retriggerTimerRTC, uint.MaxValue);
      ResetEvent(retriggerTimerRTC);
      Sleep(1000u);
      SetEvent(setTimerRTC);
    }
  }

  internal static ushort ProcessDoubleWords(OBJ_ACC* obj, uint* rptr, ushort NbObj)
  {
    byte* o = (byte*)obj;
    // The address is built from byte 14 (high) and the word at offset 2 (low), then doubled
    // because each double word spans two words. For example, 0x0180 becomes 0x0300, giving offset
    // 2 = 0x00 and byte 14 = 3.
    ushort address = (ushort)(((ushort)(o[14] << 8) | *(ushort*)(o + 2)) << 1);
    *(ushort*)(o + 2) = (ushort)(address & 255);
    o[14] = (byte)(address >> 8);
    // The quantity stays in one byte, so values above 127 wrap when doubled; NbObj is doubled the
    // same way for ProcessWords.
    o[4] = (byte)(o[4] << 1);
    return ProcessWords(obj, (ushort*)rptr, (ushort)(NbObj << 1));
  }

  internal static ushort ProcessGenericBits(OBJ_ACC* obj, ushort num_bits, ushort* rptr)
  {
    byte* o = (byte*)obj;
    ushort first = (ushort)(o[14] << 8 | *(ushort*)(o + 2));
    byte quantity = o[4];
    ushort end = (ushort)(quantity + first);
    // Returns 147 when the first bit or the end of the range lies beyond num_bits. With quantity
    // 0, first == num_bits still fails.
    if (first >= num_bits || end > num_bits)
    {
      return 147;
    }
    // Offset 12 is the caller's buffer size in entries: 136 when it is too small, otherwise it is
    // overwritten with the count actually used.
    if (*(ushort*)(o + 12) < quantity)
    {
      return 136;
    }
    *(ushort*)(o + 12) = quantity;
    // Bit first sits in word first >> 4 at position first & 15. For example, first 20 starts one
    // word in with mask 1 << 4.
    ushort mask = (ushort)(1 << (first & 15));
    rptr += first >> 4;
    byte* value = (byte*)*(int*)(o + 8);
    for (ushort bit = first; bit < end; bit++)
    {
      // Byte 0 nonzero reads each bit into its own 0/1 byte; otherwise each byte's truth value is
      // written into the bit.
      if (o[0] != 0)
      {
        *value = (byte)((*rptr & mask) != 0 ? 1 : 0);
      }
      else if (*value != 0)
      {
        *rptr |= mask;
      }
      else
      {
        *rptr = (ushort)(~mask & *rptr);
      }
      mask = (ushort)(mask << 1);
      if (mask == 0)
      {
        mask = 1;
        rptr++;
      }
      value++;
    }
    return 0;
  }

  internal static ushort ProcessDigitalInputs(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    EBOOL* value = (EBOOL*)*(int*)(o + 8);
    byte quantity = o[4];
    if (*(ushort*)(o + 12) < quantity)
    {
      return 136;
    }
    *(ushort*)(o + 12) = quantity;
    // Any nonzero byte 14 is rejected with 134 before any channel is touched.
    if (o[14] != 0)
    {
      return 134;
    }
    for (byte index = 0; index < o[4]; index++)
    {
      byte module = o[15];
      ushort first = *(ushort*)(o + 2);
      // The routing is decided once, from the base channel at offset 2: module bus when byte 15 is
      // nonzero, cartridge for channels 100, 101, 200 and 201, otherwise onboard I/O. Every item
      // in the request follows the same path.
      bool cartridge = first is 100 or 101 or 200 or 201;
      ushort status;
      if (o[0] != 0)
      {
        if (module != 0)
        {
          status = KPI_ReadDigitalInputObject(value, (byte)(first + index), module);
        }
        else if (cartridge)
        {
          status = Cartridge_ReadDigitalInputObject(value, (byte)(first + index));
        }
        else
        {
          status = ReadInObject(value, (byte)(first + index));
        }
      }
      else if (module != 0)
      {
        status = KPI_WriteDigitalInputObject(*value, (byte)(first + index), module);
      }
      else if (cartridge)
      {
        status = Cartridge_WriteDigitalInputObject(*value, (byte)(first + index));
      }
      else
      {
        status = WriteInObject(*value, (byte)(first + index));
      }
      // value moves on before the status check, and the first nonzero status stops the loop; items
      // already processed stay done.
      value++;
      if (status != 0)
      {
        return status;
      }
    }
    return 0;
  }

  internal static ushort ProcessDigitalOutputs(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    EBOOL* value = (EBOOL*)*(int*)(o + 8);
    byte quantity = o[4];
    if (*(ushort*)(o + 12) < quantity)
    {
      return 136;
    }
    *(ushort*)(o + 12) = quantity;
    if (o[14] != 0)
    {
      return 134;
    }
    // Same routing and stop-on-error rules as ProcessDigitalInputs, using the output functions.
    for (byte index = 0; index < o[4]; index++)
    {
      byte module = o[15];
      ushort first = *(ushort*)(o + 2);
      bool cartridge = first is 100 or 101 or 200 or 201;
      ushort status;
      if (o[0] != 0)
      {
        if (module != 0)
        {
          status = KPI_ReadDigitalOutputObject(value, (byte)(first + index), module);
        }
        else if (cartridge)
        {
          status = Cartridge_ReadDigitalOutputObject(value, (byte)(first + index));
        }
        else
        {
          status = ReadOutObject(value, (byte)(first + index));
        }
      }
      else if (module != 0)
      {
        status = KPI_WriteDigitalOutputObject(*value, (byte)(first + index), module);
      }
      else if (cartridge)
      {
        status = Cartridge_WriteDigitalOutputObject(*value, (byte)(first + index));
      }
      else
      {
        status = WriteOutObject(*value, (byte)(first + index));
      }
      value++;
      if (status != 0)
      {
        return status;
      }
    }
    return 0;
  }

  internal static ushort ProcessInputStatusWords(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    short* value = (short*)*(int*)(o + 8);
    if (o[14] != 0)
    {
      return 134;
    }
    // Here offset 12 is compared and rewritten in bytes, two per word, not in entries as in the
    // bit routines.
    int size = o[4] * 2;
    if (*(ushort*)(o + 12) < size)
    {
      return 136;
    }
    *(ushort*)(o + 12) = (ushort)size;
    // Only reads are supported; a write request (byte 0 zero) returns 134 after the size check.
    if (o[0] == 0)
    {
      return 134;
    }
    bool fromModule = o[15] != 0;
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status = fromModule
        ? KPI_ReadAnalogInputStatusObject((AO_ANALOGINPUT*)value, (byte)(*(ushort*)(o + 2) + index), o[15])
        : Cartridge_ReadAnalogInputStatusObject((AO_ANALOGINPUT*)value, (byte)*(ushort*)(o + 2));
      if (status != 0)
      {
        return status;
      }
      value++;
    }
    return 0;
  }

  internal static ushort ProcessOutputStatusWords(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    short* value = (short*)*(int*)(o + 8);
    if (o[14] != 0)
    {
      return 134;
    }
    int size = o[4] * 2;
    if (*(ushort*)(o + 12) < size)
    {
      return 136;
    }
    *(ushort*)(o + 12) = (ushort)size;
    if (o[0] == 0)
    {
      return 134;
    }
    bool fromModule = o[15] != 0;
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status = fromModule
        ? KPI_ReadAnalogOutputStatusObject((AO_ANALOGOUTPUT*)value, (byte)(*(ushort*)(o + 2) + index), o[15])
        : Cartridge_ReadAnalogOutputStatusObject((AO_ANALOGOUTPUT*)value, (byte)*(ushort*)(o + 2));
      if (status != 0)
      {
        return status;
      }
      value++;
    }
    return 0;
  }

  internal static ushort ProcessInputBitsIoScanner(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    EBOOL* value = (EBOOL*)*(int*)(o + 8);
    byte quantity = o[4];
    if (*(ushort*)(o + 12) < quantity)
    {
      return 136;
    }
    *(ushort*)(o + 12) = quantity;
    // Bytes 14 and 15 are passed to the scanner functions as they stand, and the channel is offset
    // 2 plus the item index, truncated to a byte.
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status;
      if (o[0] != 0)
      {
        status = IOSC_ReadInputBitsIoScanner(value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      else
      {
        status = IOSC_WriteInputBitsIoScanner(*value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      value++;
      if (status != 0)
      {
        return status;
      }
    }
    return 0;
  }

  internal static ushort ProcessOutputBitsIoScanner(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    EBOOL* value = (EBOOL*)*(int*)(o + 8);
    byte quantity = o[4];
    if (*(ushort*)(o + 12) < quantity)
    {
      return 136;
    }
    *(ushort*)(o + 12) = quantity;
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status;
      if (o[0] != 0)
      {
        status = IOSC_ReadOutputBitsIoScanner(value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      else
      {
        status = IOSC_WriteOutputBitsIoScanner(*value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      value++;
      if (status != 0)
      {
        return status;
      }
    }
    return 0;
  }

  internal static ushort ProcessInputWordsIoScanner(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    short* value = (short*)*(int*)(o + 8);
    // The size is counted in bytes (quantity * 2), and value only moves on after a successful
    // call.
    int size = o[4] * 2;
    if (*(ushort*)(o + 12) < size)
    {
      return 136;
    }
    *(ushort*)(o + 12) = (ushort)size;
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status;
      if (o[0] != 0)
      {
        status = IOSC_ReadInputWordsIoScanner((AO_ANALOGINPUT*)value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      else
      {
        status = IOSC_WriteInputWordsIoScanner((AO_ANALOGINPUT*)value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      if (status != 0)
      {
        return status;
      }
      value++;
    }
    return 0;
  }

  internal static ushort ProcessOutputWordsIoScanner(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    short* value = (short*)*(int*)(o + 8);
    int size = o[4] * 2;
    if (*(ushort*)(o + 12) < size)
    {
      return 136;
    }
    *(ushort*)(o + 12) = (ushort)size;
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status;
      if (o[0] != 0)
      {
        status = IOSC_ReadOutputWordsIoScanner((AO_ANALOGOUTPUT*)value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      else
      {
        status = IOSC_WriteOutputWordsIoScanner((AO_ANALOGOUTPUT*)value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      if (status != 0)
      {
        return status;
      }
      value++;
    }
    return 0;
  }

  internal static ushort ProcessStatusWordsIoScanner(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    short* value = (short*)*(int*)(o + 8);
    int size = o[4] * 2;
    if (*(ushort*)(o + 12) < size)
    {
      return 136;
    }
    *(ushort*)(o + 12) = (ushort)size;
    for (byte index = 0; index < o[4]; index++)
    {
      ushort status;
      if (o[0] != 0)
      {
        status = IOSC_ReadInputStatusIoScanner((AO_ANALOGINPUT*)value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      else
      {
        status = IOSC_WriteInputStatusIoScanner((AO_ANALOGINPUT*)value, o[14], o[15], (byte)(*(ushort*)(o + 2) + index));
      }
      if (status != 0)
      {
        return status;
      }
      value++;
    }
    return 0;
  }

  internal static ushort ReadWriteIOObjects(IO_OBJ_ACC* obj)
  {
    byte* o = (byte*)obj;
    // Byte 0 is the direction and must be 0 or 1, otherwise 138. Byte 1 picks the object kind 1 to
    // 11, and any other value gives 132. Success is 0.
    if (o[0] > 1)
    {
      return 138;
    }
    switch (o[1])
    {
      case 1:
        return ProcessDigitalInputs(obj);
      case 2:
        return ProcessDigitalOutputs(obj);
      case 3:
        return ProcessInputWords(obj);
      case 4:
        return ProcessOutputWords(obj);
      case 5:
        return ProcessInputStatusWords(obj);
      case 6:
        return ProcessOutputStatusWords(obj);
      case 7:
        return ProcessInputBitsIoScanner(obj);
      case 8:
        return ProcessInputWordsIoScanner(obj);
      case 9:
        return ProcessOutputBitsIoScanner(obj);
      case 10:
        return ProcessOutputWordsIoScanner(obj);
      case 11:
        return ProcessStatusWordsIoScanner(obj);
      default:
        return 132;
    }
  }

  /// <summary>
  /// Converts 7 BCD bytes to binary in place. On the first bad nibble it returns that byte's
  /// 1-based position; earlier bytes stay converted and later ones untouched. For example, {0x23,
  /// 0x5A, ...} leaves byte 0 as 23 and returns 2.
  /// </summary>
  internal static int CheckAndConvertTable(byte* RTCDataWK)
  {
    for (uint index = 0u; index < 7u; index++)
    {
      byte bcd = RTCDataWK[index];
      byte tens = (byte)(bcd >> 4);
      if (tens > 9)
      {
        return (int)index + 1;
      }
      byte units = (byte)(bcd & 15);
      if (units > 9)
      {
        return (int)index + 1;
      }
      RTCDataWK[index] = (byte)(tens * 10 + units);
    }
    return 0;
  }

  internal static void STO_RazSystemPersistentAreaForNextPowerFail(E_APP_START_TYPE AppStartType)
  {
  }

  internal static void STO_CheckUserPersistentVariables()
  {
  }

  internal static void STO_RestorePersistent(E_APP_START_TYPE AppStartType)
  {
  }

  internal static byte ConvertIntToBCD(int number)
  {
    // Keeps the last two decimal digits, for example 1234 becomes 34 and then 0x34.
    number = number % 100;
    int tens = number / 10;
    return (byte)(number - tens * 10 | tens << 4);
  }

  internal static int ConvertBCDToInt(byte number)
  {
    // Nibbles above 9 are not rejected, for example 0x1F gives 25; CheckAndConvertTable is the
    // variant that validates.
    return (number >> 4) * 10 + (number & 15);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsSafeForManagedCode()
  {
    // uint.MaxValue in __native_dllmain_reason returns true, as does any value other than
    // uint.MaxValue in __native_vcclrit_reason. Otherwise the result is false only for DllMain
    // reasons 0 (process detach) and 1 (process attach).
    if (__native_dllmain_reason == uint.MaxValue)
    {
      return true;
    }
    if (__native_vcclrit_reason != uint.MaxValue)
    {
      return true;
    }
    return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
  }

  internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
  {
    throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
  }

  internal static void ThrowModuleLoadException(string errorMessage)
  {
    throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
  }

  internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
  {
    throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
  }

  internal static void RegisterModuleUninitializer(EventHandler handler)
  {
    CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
  }

  [SecuritySafeCritical]
  internal static Guid FromGUID(_GUID* guid)
  {
    byte* g = (byte*)guid;
    // Copies the native GUID field by field: a 32-bit Data1, two 16-bit fields, then eight single
    // bytes.
    return new Guid(*(uint*)g, *(ushort*)(g + 4), *(ushort*)(g + 6), g[8], g[9], g[10], g[11], g[12], g[13], g[14], g[15]);
  }

  [SecuritySafeCritical]
  internal static int NoOpCallback(void* cookie)
  {
    GC.KeepAlive(int.MaxValue);
    return 0;
  }

  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInitializationRequired()
  {
    // UninitializeDefaultDomain clears kh and kj, so after default-domain teardown this can report
    // that setup is needed again.
    return ox() && !kh || oy() && !kj && __native_startup_state == __enative_startup_state.__uninitialized;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInitialized()
  {
    return ki;
  }

  internal static void ResetModuleInitialized()
  {
    // Clearing initializedModule stops DomainUnload from tearing down; ResetUninitialized below
    // rearms its once-only swap.
    initializedModule = 0;
  }

  internal static void ResetUninitialized()
  {
    uninitialized = 0;
  }

  internal static void ResetDefaultDomain()
  {
    isDefaultDomain = false;
  }

  internal static void ResetPerProcessState()
  {
    initializedPerProcess = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  internal static void ResetNativeState()
  {
    initializedNative = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  internal static void ResetPerAppDomainState()
  {
    initializedPerAppDomain = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  internal static void ResetVtablesState()
  {
    initializedVtables = CrtImplementationDetails.Progress.State.Uninitialized;
  }

  [SecurityCritical]
  internal static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* support)
  {
    // The message is stored before pb runs, so a failure inside it is reported with this text when
    // LanguageSupportInitialize reads the root through GcRootGet.
    GcRootSet((dp*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    pb();
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* support)
  {
    // As with the default-domain step, the root message is set first so a failed registration
    // reports this text.
    GcRootSet((dp*)support, "The C++ module failed to load during registration for the unload events.\n");
    RegisterModuleUninitializer(new EventHandler(DomainUnload));
  }

  [SecurityCritical]
  internal static void UninitializeAppDomain()
  {
    _app_exit_callback();
  }

  /// <summary>
  /// Runs the process exit list and clears kh. _cexit and the startup-state reset happen only when
  /// kn is set. Always returns 0.
  /// </summary>
  [SecurityCritical]
  internal static int UninitializeDefaultDomain(void* cookie)
  {
    _exit_callback();
    kh = false;
    if (kn)
    {
      _cexit();
      __native_startup_state = __enative_startup_state.__uninitialized;
      kn = false;
    }
    kj = false;
    return 0;
  }

  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [PrePrepareMethod]
  internal static void DomainUnload(object source, EventArgs arguments)
  {
    // Runs only for an initialized module, and the Interlocked.Exchange lets just the first caller
    // through. kk is decremented before the exit list runs, so whether this is the last domain is
    // decided first, and only then does ps run.
    if (initializedModule != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
    {
      bool lastDomain = Interlocked.Decrement(ref kk) == 0;
      UninitializeAppDomain();
      if (lastDomain)
      {
        ps();
      }
    }
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static void Cleanup(CrtImplementationDetails.LanguageSupport* support, Exception innerException)
  {
    // The same teardown as DomainUnload, for a failed load. Any exception it raises is wrapped
    // together with the original load exception so neither one is lost.
    try
    {
      bool lastDomain = Interlocked.Decrement(ref kk) == 0;
      UninitializeAppDomain();
      if (lastDomain)
      {
        ps();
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

  [SecurityCritical]
  internal static CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* support)
  {
    // The support record starts with a GC root whose handle holds the current error message.
    GcRootConstruct((dp*)support);
    return support;
  }

  [SecurityCritical]
  internal static void LanguageSupportDestruct(CrtImplementationDetails.LanguageSupport* support)
  {
    GcRootDestruct((dp*)support);
  }

  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [DebuggerStepThrough]
  internal static void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* support)
  {
    // referenceTaken shows whether kk was incremented, so the catch blocks undo the reference with
    // Cleanup only when it was actually taken.
    bool referenceTaken = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
      GcRootSet((dp*)support, "The C++ module failed to load.\n");
      RuntimeHelpers.PrepareConstrainedRegions();
      // The increment sits in a finally inside a constrained region, so it cannot be cut off by an
      // asynchronous abort between the increment and setting referenceTaken.
      try
      {
      }
      finally
      {
        Interlocked.Increment(ref kk);
        referenceTaken = true;
      }
      pp(support);
    }
    catch (Exception exception)
    {
      if (referenceTaken)
      {
        Cleanup(support, exception);
      }
      // Reports the message currently stored in the root, which later GcRootSet calls may have
      // replaced.
      ThrowModuleLoadException(GcRootGet((dp*)support), exception);
    }
    catch
    {
      if (referenceTaken)
      {
        Cleanup(support, null);
      }
      ThrowModuleLoadException(GcRootGet((dp*)support), null);
    }
  }

  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static dp* GcRootConstruct(dp* root)
  {
    // The handle starts with a null target and is stored as a 32-bit int in the root's first
    // field, so this layout assumes 32-bit handle values.
    IntPtr handle = (IntPtr)GCHandle.Alloc(null);
    *(int*)root = (int)handle.ToPointer();
    return root;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void GcRootDestruct(dp* root)
  {
    // Frees the handle and zeroes the field; the root must have been constructed and not freed
    // already.
    GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
    handle.Free();
    *(int*)root = 0;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static dp* GcRootSet(dp* root, string t)
  {
    GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
    handle.Target = t;
    return root;
  }

  [SecuritySafeCritical]
  internal static string GcRootGet(dp* root)
  {
    GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
    return (string)handle.Target;
  }

  /// <summary>
  /// Frees every node on ks under lock kind 0. The empty try with a finally makes acquiring the
  /// lock and setting locked happen together, so the outer finally only unlocks what was actually
  /// locked.
  /// </summary>
  internal static void FacetTidy()
  {
    int lockKind = 0;
    bool locked = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        LockitLock(lockKind);
        locked = true;
      }
      while (ks != null)
      {
        std._Fac_node* node = ks;
        // The next pointer at offset 0 is read before the node is freed, since FacNodeDelete
        // releases the node's memory.
        ks = (std._Fac_node*)*(int*)ks;
        FacNodeDelete(node, 1u);
      }
    }
    finally
    {
      if (locked)
      {
        LockitUnlock(lockKind);
      }
    }
  }

  internal static void* FacNodeDelete(std._Fac_node* node, uint flags)
  {
    qd(node);
    // Bit 0 of flags decides whether the node's memory is released after qd runs on it.
    if ((flags & 1u) != 0u)
    {
      delete(node);
    }
    return node;
  }

  internal static void RegisterFacetTidy()
  {
    // Registers the cleanup in the per-app-domain exit list, so the list is freed during
    // UninitializeAppDomain.
    _atexit_m_appdomain(&FacetTidyCallback);
  }

  internal static void FacetTidyCallback()
  {
    FacetTidy();
  }

  internal static void PushFacetNode(std.locale.facet* facet)
  {
    // Each node is 8 bytes: the previous head at offset 0 and the facet at offset 4.
    std._Fac_node* node = (std._Fac_node*)@new(8u);
    std._Fac_node* result;
    bool constructed = false;
    try
    {
      if (node != null)
      {
        *(int*)node = (int)ks;
        *(int*)((byte*)node + 4) = (int)facet;
        result = node;
      }
      else
      {
        result = null;
      }
      constructed = true;
    }
    finally
    {
      // If anything between allocation and setting constructed throws, the node is freed here and
      // ks is left unchanged.
      if (!constructed)
      {
        delete(node);
      }
    }
    ks = result;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static ValueType GetLockHandle()
  {
    if (lockHandle != null)
    {
      // Rebuilds a GCHandle from the stored value; returns null while no handle is stored.
      return (ValueType)GCHandle.FromIntPtr(new IntPtr(lockHandle));
    }
    return null;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void SetLockObject(object value)
  {
    lockHandle = null;
    ql(value);
  }

  [DebuggerStepThrough]
  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsLockObjectSet()
  {
    return qm() != null;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void LockAddRef()
  {
    if (!IsLockObjectSet())
    {
      // The first reference creates the lock object, and the count is reset so it reaches 1 below.
      SetLockObject(new object());
      lockRefCount = 0;
    }
    lockRefCount = lockRefCount + 1;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void LockRelease()
  {
    // qn runs when the count returns to zero, so every LockAddRef must be matched by exactly one
    // LockRelease.
    lockRefCount = lockRefCount - 1;
    if (lockRefCount == 0)
    {
      qn();
    }
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void LockEnter()
  {
    Monitor.Enter(qm());
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void LockExit()
  {
    Monitor.Exit(qm());
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryLockEnter()
  {
    // Enters only when a lock object exists and reports whether it did, so callers such as
    // _atexit_helper can skip work when no lock is set up.
    if (IsLockObjectSet())
    {
      LockEnter();
      return true;
    }
    return false;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryLockExit()
  {
    if (IsLockObjectSet())
    {
      LockExit();
      return true;
    }
    return false;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool LockInitialize()
  {
    // Adds a reference and reports whether a lock object exists afterwards; the _initatexit
    // functions allocate their tables only when it does.
    LockAddRef();
    return IsLockObjectSet();
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void LockUninitialize()
  {
    LockRelease();
  }

  /// <summary>
  /// Appends func to an encoded exit table. Returns 0 on success and -1 when func is null, no lock
  /// object exists, or memory runs out.
  /// </summary>
  [SecurityCritical]
  internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
  {
    delegate*<void> registered = null;
    if (func == null)
    {
      return -1;
    }
    if (TryLockEnter())
    {
      try
      {
        try
        {
          delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
          delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
          // Entries are 4 bytes, so usedBytes >> 2 is the number of registered functions.
          int usedBytes = (int)((byte*)end - (byte*)begin);
          // Grows when the used count has reached the capacity. A capacity of 0 makes size - 1
          // wrap, so that table never grows.
          if (*__pexit_list_size - 1u < (uint)(usedBytes >> 2))
          {
            try
            {
              uint currentBytes = *__pexit_list_size * 4u;
              // Doubles the table, but by at most 2048 bytes (512 entries). For example, capacity
              // 32 grows to 64 entries (256 bytes), and capacity 1000 grows to 1512 entries (6048
              // bytes).
              uint growBytes = currentBytes < 2048u ? currentBytes : 2048u;
              IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(currentBytes + growBytes)));
              end = (delegate*<void>*)((byte*)grown.ToPointer() + usedBytes);
              begin = (delegate*<void>*)grown.ToPointer();
              uint size = *__pexit_list_size;
              *__pexit_list_size = size + (size > 512u ? 512u : size);
            }
            catch (OutOfMemoryException)
            {
              // If the larger realloc fails, 4 entries are added instead; if that also fails, the
              // outer catch leaves registered null and -1 is returned.
              IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(*__pexit_list_size * 4u + 16u)));
              end = (delegate*<void>*)((byte*)grown.ToPointer() + usedBytes);
              begin = (delegate*<void>*)grown.ToPointer();
              *__pexit_list_size = *__pexit_list_size + 4u;
            }
          }
          *end = func;
          end++;
          registered = func;
          *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
          *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
        }
        catch (OutOfMemoryException)
        {
        }
      }
      finally
      {
        TryLockExit();
      }
      if (registered != null)
      {
        return 0;
      }
    }
    return -1;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static int _initatexit_m()
  {
    int result = 0;
    if (LockInitialize())
    {
      // 128 bytes hold 32 four-byte entries, so kt starts at 32, and ku and kv start equal,
      // meaning empty.
      IntPtr table = Marshal.AllocHGlobal(128);
      ku = (delegate*<void>*)EncodePointer(table.ToPointer());
      kv = ku;
      kt = 32u;
      result = 1;
    }
    return result;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static int _initatexit_app_domain()
  {
    // Returns 1 even when no lock object exists; the table is only allocated when one does.
    if (LockInitialize())
    {
      IntPtr table = Marshal.AllocHGlobal(128);
      __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(table.ToPointer());
      __onexitend_app_domain = __onexitbegin_app_domain;
      __exit_list_size_app_domain = 32u;
    }
    return 1;
  }

  [DebuggerStepThrough]
  internal static ModuleHandle ThisModuleHandle()
  {
    return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
  {
    ModuleHandle module = ThisModuleHandle();
    // The function-pointer value is treated as a metadata token, resolved in this module, and
    // returned as the method's native entry point.
    RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
    IntPtr pointer = method.GetFunctionPointer();
    return (delegate*<void*>)pointer.ToPointer();
  }
}
