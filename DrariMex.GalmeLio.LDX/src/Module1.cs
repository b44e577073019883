/*
 * Runs the managed-side startup and shutdown of a mixed native module, and wraps native
 * pointer-sized handle slots in small accessors. The reason fields decide whether DllMain work is
 * skipped. InitializeDllModule raises an app-domain reference count before it initializes language
 * support, and OnDomainUnload and OnUnloadCleanup lower it, uninitializing the default domain when
 * it reaches zero. A slot's first eight bytes hold a GCHandle to a stage message, so a failure
 * logs the stage that was running. A depth-counted lock object guards the at-exit lists. The
 * remaining helpers each treat a handle as one 64-bit pointer field and attach or detach the
 * pointed-to object when that field changes.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using CrtImplementationDetails;
using Graphics;
using std;

internal partial class Module1
{
/// <summary>
/// True unless __native_dllmain_reason still holds the all-ones value (uint)-1, which every reason
/// check here treats as "no reason recorded".
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsDllMainReasonValid()
{
int i;
if (__native_dllmain_reason == unchecked((uint)(-1)))
{
i = 0;
}
else
{
i = 1;
}
return (i != 0);
}

/// <summary>
/// Reason value 1 is read as process attach. Any other value, including the unset marker, gives
/// false.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsDllProcessAttach()
{
return ((1u == __native_dllmain_reason) ? 1 : 0) != 0;
}

/// <summary>
/// Reason value 0 is read as process detach. Because the unset marker is all ones rather than 0, an
/// unset reason never counts as detach.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsDllProcessDetach()
{
return ((0u == __native_dllmain_reason) ? 1 : 0) != 0;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsVcclritReasonValid()
{
int i;
if (__native_vcclrit_reason == unchecked((uint)(-1)))
{
i = 0;
}
else
{
i = 1;
}
return (i != 0);
}

/// <summary>
/// Returns true when no DllMain reason is recorded, or when a vcclrit reason is recorded. Otherwise
/// it returns true only if the reason is neither attach (1) nor detach (0). For example, reason 1
/// with vcclrit unset gives false, so the DllMain work runs.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool ShouldSkipDllMainWork()
{
int hasDllMainReason;
if (__native_dllmain_reason == unchecked((uint)(-1)))
{
hasDllMainReason = 0;
}
else
{
hasDllMainReason = 1;
}
if (0 == hasDllMainReason)
{
return true;
}
int hasVcclritReason;
if (__native_vcclrit_reason == unchecked((uint)(-1)))
{
hasVcclritReason = 0;
}
else
{
hasVcclritReason = 1;
}
if (hasVcclritReason != 0)
{
return true;
}
int i;
if (((1u == __native_dllmain_reason) ? 1 : 0) == 0 && ((0u == __native_dllmain_reason) ? 1 : 0) == 0)
{
i = 1;
}
else
{
i = 0;
}
return (i != 0);
}

/// <summary>
/// Ignores the cookie and always returns 0, giving the same int(void*) shape as RunExitCleanup.
/// </summary>
internal unsafe static int KeepAliveAndReturnZero(void* cookie)
{
GC.KeepAlive(int.MaxValue);
return 0;
}

/// <summary>
/// True when per-process data exists but is not yet initialized. It is also true when native data
/// exists, is not initialized, and the native startup state is still uninitialized.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool ShouldRunExitCleanup()
{
int i;
if ((HasPerProcessData() && !perProcessInitialized) || (HasNativeData() && (!nativeInitialized && (__enative_startup_state.uninitialized == __native_startup_state))))
{
i = 1;
}
else
{
i = 0;
}
return (i != 0);
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsStartupComplete()
{
return startupComplete;
}

/// <summary>
/// appExitCount must be nonzero for OnDomainUnload to do any work, so clearing it disables that
/// handler's body.
/// </summary>
internal static void ResetAppExitCount()
{
appExitCount = 0;
}

/// <summary>
/// exitHandled is the once-only latch in OnDomainUnload. Resetting it to 0 lets the next
/// unload event run the exit path again.
/// </summary>
internal static void ResetExitHandledFlag()
{
exitHandled = 0;
}

internal static void ClearStartupFlag()
{
progressFlag = false;
}

internal static void ResetAssemblyProgress()
{
progressStateA = default(CrtImplementationDetails.Progress.State);
}

internal static void ResetAssemblyLoadProgress()
{
progressStateC = default(CrtImplementationDetails.Progress.State);
}

internal static void ResetTypeLoadProgress()
{
progressStateD = default(CrtImplementationDetails.Progress.State);
}

internal static void ResetSyncProgress()
{
progressStateB = default(CrtImplementationDetails.Progress.State);
}

/// <summary>
/// The message is stored in the slot before the throw, so whatever logs the failure can read which
/// stage failed.
/// </summary>
internal unsafe static void FailInitializeDefaultAppDomain(LanguageSupport* i)
{
SetHandleTarget((NativeHandleSlot*)i, "The C++ module failed to load while attempting to initialize the "
 + "default appdomain.\n");
ThrowModuleLoadFailure();
}

[DebuggerStepThrough]
internal unsafe static void RegisterUnloadEvents(LanguageSupport* i)
{
// The message is set before the handler is registered, so a failure during registration is
// reported against this stage.
SetHandleTarget((NativeHandleSlot*)i, "The C++ module failed to load during registration for the unload events.\n");
RegisterEventHandler(new EventHandler(OnDomainUnload));
}

internal static void RunAppExitCallback()
{
_app_exit_callback();
}

/// <summary>
/// Runs the exit callback before any flags are cleared. _cexit runs only when native cleanup is
/// pending. It then puts the startup state back to uninitialized and clears the pending flag, so a
/// second call skips _cexit.
/// </summary>
internal unsafe static int RunExitCleanup(void* cookie)
{
_exit_callback();
perProcessInitialized = false;
if (nativeCleanupPending)
{
_cexit();
__native_startup_state = __enative_startup_state.uninitialized;
nativeCleanupPending = false;
}
nativeInitialized = false;
return 0;
}

[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[PrePrepareMethod]
internal static void OnDomainUnload(object source, EventArgs arguments)
{
// Runs only when appExitCount is nonzero and this is the first call, because Exchange returns
// the old 0 just once. After the count is decremented, only the caller that brings it to 0
// uninitializes the default domain. For example, a count of 2 drops to 1: the callback runs but
// the domain stays.
if ((0 != appExitCount) && (0 == Interlocked.Exchange(ref exitHandled, 1)))
{
bool lastReference = 0 == Interlocked.Decrement(ref appDomainReferenceCount);
_app_exit_callback();
if (lastReference)
{
UninitializeDefaultDomain();
}
}
}

[DebuggerStepThrough]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
internal unsafe static void OnUnloadCleanup(LanguageSupport* i, Exception innerException)
{
// Same reference-count logic as OnDomainUnload, but with no once-only latch. Any exception is
// chained onto innerException rather than left to escape.
try
{
bool lastReference = (0 == Interlocked.Decrement(ref appDomainReferenceCount));
RunAppExitCallback();
if (lastReference)
{
UninitializeDefaultDomain();
}
}
catch (Exception val)
{
Exception ex = val;
ChainExceptions(innerException, ex);
}
catch
{
ChainExceptions(innerException, null);
}
}

[DebuggerStepThrough]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
internal unsafe static void InitializeDllModule(LanguageSupport* i)
{
// flag records whether the reference count was raised, so the catch blocks undo the increment only
// if it actually happened.
bool flag = false;
RuntimeHelpers.PrepareConstrainedRegions();
try
{
// Holds the generic message until InitializeLanguageSupport runs. The catch logs whatever text the
// slot holds when the exception arrives.
SetHandleTarget((NativeHandleSlot*)i, "The C++ module failed to load.\n");
RuntimeHelpers.PrepareConstrainedRegions();
try
{
}
finally
{
// The increment and the flag are set inside a finally of a constrained region, so an asynchronous
// abort cannot separate them.
Interlocked.Increment(ref appDomainReferenceCount);
flag = true;
}
InitializeLanguageSupport(i);
}
catch (Exception val)
{
Exception ex = val;
if (flag)
{
OnUnloadCleanup(i, ex);
}
LogError(GetHandleTarget((NativeHandleSlot*)i), ex);
}
catch
{
if (flag)
{
OnUnloadCleanup(i, null);
}
LogError(GetHandleTarget((NativeHandleSlot*)i), (Exception)null);
}
}

/// <summary>
/// Allocates the slot's GCHandle and returns the same pointer. The slot must be allocated before
/// SetHandleTarget or GetHandleTarget reads it, and freed with FreeHandleSlot afterwards.
/// </summary>
internal unsafe static LanguageSupport* AllocateHandleAndReturn(LanguageSupport* i)
{
AllocHandle((NativeHandleSlot*)i);
return i;
}

internal unsafe static void FreeHandleSlot(LanguageSupport* i)
{
FreeHandle((NativeHandleSlot*)i);
}

[DebuggerStepThrough]
internal unsafe static NativeHandleSlot* AllocHandle(NativeHandleSlot* i)
{
// Allocates a normal GCHandle with no target and writes its IntPtr into the first eight bytes of
// the slot.
IntPtr intPtr = (nint)GCHandle.Alloc(null);
*(long*)i = (long)intPtr.ToPointer();
return i;
}

[DebuggerStepThrough]
internal unsafe static void FreeHandle(NativeHandleSlot* i)
{
// Frees the GCHandle stored in the slot and then zeroes the slot, so the field no longer holds the
// freed handle's value.
IntPtr intPtr = new IntPtr(*(long*)i);
GCHandle gCHandle = (GCHandle)intPtr;
gCHandle.Free();
*(long*)i = 0L;
}

[DebuggerStepThrough]
internal unsafe static NativeHandleSlot* SetHandleTarget(NativeHandleSlot* i, string t)
{
// Rebuilds the GCHandle from the slot and replaces its target. The slot must already hold a live
// handle from AllocHandle.
IntPtr intPtr = new IntPtr(*(long*)i);
GCHandle gCHandle = (GCHandle)intPtr;
gCHandle.Target = t;
return i;
}

internal unsafe static string GetHandleTarget(NativeHandleSlot* i)
{
IntPtr intPtr = new IntPtr(*(long*)i);
GCHandle gCHandle = (GCHandle)intPtr;
// The cast requires the target to be a string or null, which holds for every value SetHandleTarget
// stores.
return (string)gCHandle.Target;
}

[SpecialName]
internal unsafe static _Container_base_aux* AssignContainerBase(_Container_base_aux* i, _Container_base_aux* k)
{
return i;
}

internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
{
// Registers pf to run at app-domain exit. A nonzero result aborts the process instead of
// continuing without the registration.
if (_atexit_m_appdomain(pf) != 0)
{
abort();
}
}

internal unsafe static void _Fac_tidy_m()
{
int num = default(int);
bool flag = false;
num = 0;
RuntimeHelpers.PrepareConstrainedRegions();
// SetFlagA runs in the finally of an empty constrained try, and flag records that it ran. The
// outer finally then calls SetFlagB only in that case, keeping the two calls paired.
try
{
RuntimeHelpers.PrepareConstrainedRegions();
try
{
}
finally
{
SetFlagA(num);
flag = true;
}
// Walks the singly linked facet list, whose next pointer is the first eight bytes of each node.
// The next pointer is read into facetList before the current node is freed.
while (facetList != null)
{
_Fac_node* ptr = facetList;
facetList = (_Fac_node*)(*(long*)facetList);
FreeFacetNode(ptr, 1u);
}
}
finally
{
if (flag)
{
SetFlagB(num);
}
}
}

/// <summary>
/// Always destroys the node. Bit 0 of k decides whether its memory is also deleted: k = 1, as
/// passed from _Fac_tidy_m, destroys and frees it, while k = 0 only destroys it. The pointer is
/// returned either way.
/// </summary>
internal unsafe static void* FreeFacetNode(_Fac_node* i, uint k)
{
DestroyFacetNode(i);
if ((k & 1) != 0)
{
delete((void*)i);
}
return (void*)i;
}

[SpecialName]
internal unsafe static BfHandle* AssignBf(BfHandle* i, BfHandle* k)
{
return i;
}

[DebuggerStepThrough]
internal unsafe static ValueType GetValueTypeHandle()
{
// Returns null when lockObjectHandle is unset. Otherwise it rebuilds the GCHandle from
// lockObjectHandle and returns that handle boxed as a ValueType.
if (lockObjectHandle == null)
{
return null;
}
IntPtr intPtr = new IntPtr(lockObjectHandle);
return (ValueType)GCHandle.FromIntPtr(intPtr);
}

[DebuggerStepThrough]
internal unsafe static void SetValueTypeHandle(object value)
{
lockObjectHandle = null;
StoreLockObject(value);
}

[DebuggerStepThrough]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool HasLockObject()
{
int i;
if (GetLockObject() == null)
{
i = 0;
}
else
{
i = 1;
}
return (i != 0);
}

[DebuggerStepThrough]
internal unsafe static void EnsureLockObject()
{
// The first call creates the lock object and resets the depth to 0. Every call then adds one, so
// the first call leaves lockDepth at 1. Each call must be matched by DecrementLockDepth or
// ReleaseLockDepth.
if (!HasLockObject())
{
object value = new object();
lockObjectHandle = null;
StoreLockObject(value);
lockDepth = 0;
}
lockDepth = lockDepth + 1;
}

[DebuggerStepThrough]
internal static void DecrementLockDepth()
{
// The lock object is destroyed only when the depth reaches 0. For example, two ensures followed by
// one decrement leave the depth at 1, and the object stays.
lockDepth = lockDepth + -1;
if (lockDepth == 0)
{
DestroyLockObject();
}
}

[DebuggerStepThrough]
internal static void EnterLock()
{
Monitor.Enter(GetLockObject());
}

[DebuggerStepThrough]
internal static void ExitLock()
{
Monitor.Exit(GetLockObject());
}

[DebuggerStepThrough]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool TryEnterLock()
{
// Enters only when a lock object exists and reports whether it did. Monitor.Exit throws for a
// thread that does not own the monitor, so exits must match successful enters.
bool result = false;
if (HasLockObject())
{
Monitor.Enter(GetLockObject());
result = true;
}
return result;
}

[DebuggerStepThrough]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool TryExitLock()
{
bool result = false;
if (HasLockObject())
{
Monitor.Exit(GetLockObject());
result = true;
}
return result;
}

[DebuggerStepThrough]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool EnsureAndCheckLock()
{
// Increments the lock depth as a side effect. The result reports whether a lock object exists
// afterwards.
EnsureLockObject();
return HasLockObject();
}

[DebuggerStepThrough]
internal static void ReleaseLockDepth()
{
lockDepth = lockDepth + -1;
if (lockDepth == 0)
{
DestroyLockObject();
}
}

[DebuggerStepThrough]
internal unsafe static int _initatexit_m()
{
bool flag = true;
int result = 0;
if (EnsureAndCheckLock() == flag)
{
// 256 bytes of function-pointer storage hold 32 eight-byte entries, which matches onExitListSize.
// Begin and end start equal, meaning the list is empty. The stored begin pointer is encoded.
IntPtr intPtr = Marshal.AllocHGlobal(256);
onExitBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
onExitEnd = onExitBegin;
onExitListSize = 32ul;
// Returns 1 only when the lock object is present. Otherwise it returns 0 and leaves the list
// fields untouched.
result = 1;
}
return result;
}

[DebuggerStepThrough]
internal unsafe static int _initatexit_app_domain()
{
bool flag = true;
if (EnsureAndCheckLock() == flag)
{
IntPtr intPtr = Marshal.AllocHGlobal(256);
__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
__onexitend_app_domain = __onexitbegin_app_domain;
__exit_list_size_app_domain = 32ul;
}
// Unlike _initatexit_m, this always returns 1, even when no lock object was found and the list was
// not set up.
return 1;
}

[DebuggerStepThrough]
internal static ModuleHandle GetThisModuleHandle()
{
return typeof(ThisModule).Module.ModuleHandle;
}

[DebuggerStepThrough]
internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
{
ModuleHandle moduleHandle = GetThisModuleHandle();
// The function-pointer value is treated as a metadata token and resolved against this module. The
// method's native entry point is returned as the result.
RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
return (delegate*<void*>)functionPointer.ToPointer();
}

/// <summary>
/// Allocates nothing: size is ignored and the caller's storage address is returned unchanged.
/// </summary>
internal unsafe static void* PlacementNew(ulong size, void* _Where)
{
return _Where;
}

internal unsafe static void delete(void* i, void* k)
{
}

internal unsafe static _Aux_cont* AssignAuxCont(_Aux_cont* i, _Container_base_aux* _Pcont)
{
*(long*)i = (long)_Pcont;
return i;
}

internal unsafe static _Container_base_aux* GetAuxContainer(_Aux_cont* i)
{
return (_Container_base_aux*)(*(long*)i);
}

internal unsafe static _Container_base_aux* GetContainerBase(_Container_base_aux* i)
{
return i;
}

internal unsafe static void DestroyContainerBase(_Container_base_aux* i)
{
}

internal unsafe static _Iterator_base_aux* ResetIteratorBase(_Iterator_base_aux* i)
{
*(long*)i = 0L;
return i;
}

internal unsafe static void BindIteratorToContainer(_Iterator_base_aux* i, _Container_base_aux* _Pcont)
{
*(long*)i = *(long*)_Pcont;
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IteratorEquals(_Iterator_base_aux* i, _Iterator_base_aux* _Other)
{
int num;
if ((*(long*)i) == (*(long*)_Other))
{
num = 1;
}
else
{
num = 0;
}
return num != 0;
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IteratorIsValid(_Iterator_base_aux* i)
{
int num;
if (*(long*)i != 0)
{
num = 1;
}
else
{
num = 0;
}
return num != 0;
}

internal unsafe static uint GetIdValue(Identifier* id)
{
return (uint)(nint)GetIdName(id);
}

[SpecialName]
internal unsafe static WeakPointerBase* AssignWeakPointer(WeakPointerBase* i, WeakPointerBase* wpb)
{
*(long*)i = (*(long*)wpb);
AttachWeakPointer(i, (SharedObj*)(*(long*)i));
return i;
}

internal unsafe static void AttachWeakPointer(WeakPointerBase* i, SharedObj* obj)
{
if (obj != null)
{
SetWeakPointer(obj, i);
}
}

internal unsafe static void DestroyTessellationOptions(GeoData.CITYGML.CityGMLTessellator.TessellationOptions* i)
{
// Clears a string handle found at the start of the options structure.
ClearString((StdStringHandle*)i);
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool ReadObjectTypeAttribute(SerializationManager* manager, sbyte* attributeName, SceneThing.ObjectType* attributeValue)
{
// Reads the enum through an int pointer, so the enum storage must be four bytes.
return ReadIntAttribute(manager, attributeName, (int*)attributeValue);
}

internal unsafe static uint GetStringHash(StdStringHandle* str)
{
// An empty string hashes to 0 and is never indexed.
uint num = (uint)GetStringLength(str);
uint result;
if (num == 0)
{
result = 0u;
}
else
{
// Packs the low byte of four sampled characters, from high byte to low: the first, the one at
// len/3, the one at 2len/3, and the last. For length 6 the sampled indices are 0, 2, 4 and 5. For
// length 1 all four bytes come from index 0.
result = (*(ushort*)GetStringBuffer(str, 0ul) & 255u) << 24 | (*(ushort*)GetStringBuffer(str, num / 3u) & 255u) << 16 | (*(ushort*)GetStringBuffer(str, num * 2u / 3u) & 255u) << 8 | *(ushort*)GetStringBuffer(str, num - 1u) & 255u;
}
return result;
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool ReadCombineModeAttribute(SerializationManager* manager, sbyte* attributeName, TexEnvCombineGL.CombineMode* attributeValue)
{
return ReadIntAttribute(manager, attributeName, (int*)attributeValue);
}

internal unsafe static string CreateStringFromChars(char* _src, ulong _count)
{
// The string constructor takes an int length, so counts above int.MaxValue are rejected before the
// cast.
if (_count > 2147483647u)
{
throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
}
return new string(_src, 0, (int)_count);
}

internal unsafe static string CreateStringFromStdString(StdStringHandle* _from_obj)
{
return CreateStringFromChars(GetStringPointer(_from_obj), GetStringLength(_from_obj));
}

internal unsafe static void ReleaseFy(FyHandle* i)
{
ReleaseDl((DlHandle*)i);
}

internal unsafe static void ReleaseFz(FzHandle* i)
{
ReleaseDm((DmHandle*)i);
}

internal unsafe static void ResizeFp(FpHandle* i, ulong _Newsize)
{
// Forwards to the three-argument overload with 0 as the last argument.
ResizeFp(i, _Newsize, 0);
}

[SpecialName]
internal unsafe static TagSlot* AssignHi(TagSlot* i, TagSlot* other)
{
*(long*)i = (*(long*)other);
AttachSpatialReferenceHandle(i, (SpatialReferenceSystem*)(*(long*)i));
return i;
}

[SpecialName]
internal unsafe static MaskSlot* AssignHo(MaskSlot* i, MaskSlot* other)
{
*(long*)i = (*(long*)other);
AttachMapPolygonHandle(i, (MapPolygon*)(*(long*)i));
return i;
}

internal unsafe static HqHandle* SetHqObject(HqHandle* i, SharedObj* obj)
{
*(long*)i = (long)obj;
AttachSharedObjectHandle(i, (SharedObj*)(*(long*)i));
return i;
}

internal unsafe static void ClearHq(HqHandle* i)
{
// Detaches from the current object but leaves the pointer in the field, so GetHqObject still
// returns it afterwards.
DetachSharedObjectHandle(i, (SharedObj*)(*(long*)i));
}

internal unsafe static SharedObj* GetHqObject(HqHandle* i)
{
return (SharedObj*)(*(long*)i);
}

[SpecialName]
internal unsafe static OffsetSlot* AssignHr(OffsetSlot* i, OffsetSlot* other)
{
*(long*)i = (*(long*)other);
AttachScalingConverterHandle(i, (ScalingConverter*)(*(long*)i));
return i;
}

[SpecialName]
internal unsafe static ListRef* AssignHw(ListRef* i, ListRef* other)
{
*(long*)i = (*(long*)other);
AttachOcHandle(i, (OcRecord*)(*(long*)i));
return i;
}

internal unsafe static FwHandle* SetFwObject(FwHandle* i, ClusterRecord* obj)
{
*(long*)i = (long)obj;
AttachHzHandle(i, (ClusterRecord*)(*(long*)i));
return i;
}

[SpecialName]
internal unsafe static FwHandle* AssignFw(FwHandle* i, FwHandle* other)
{
*(long*)i = (*(long*)other);
AttachHzHandle(i, (ClusterRecord*)(*(long*)i));
return i;
}

internal unsafe static void ClearFw(FwHandle* i)
{
// Detaches only. The field keeps its value, and GetFwObject and GetFwTarget both read that raw
// field.
DetachHzHandle(i, (ClusterRecord*)(*(long*)i));
}

internal unsafe static ClusterRecord* GetFwObject(FwHandle* i)
{
return (ClusterRecord*)(*(long*)i);
}

internal unsafe static ClusterRecord* GetFwTarget(FwHandle* i)
{
return (ClusterRecord*)(*(long*)i);
}

internal unsafe static void ReleaseIg(IgHandle* i)
{
DetachMappedVertexAttributeHandle(i, (MappedVertexAttributeShapeGL*)(*(long*)i));
}

[SpecialName]
internal unsafe static StackRef* AssignIi(StackRef* i, StackRef* other)
{
*(long*)i = (*(long*)other);
AttachOhHandle(i, (OhRecord*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseIp(IpHandle* i)
{
DetachBuildingElementHandle(i, (BuildingElement*)(*(long*)i));
}

internal unsafe static GaHandle* InitGa(GaHandle* i)
{
*(long*)i = 0L;
return i;
}

[SpecialName]
internal unsafe static GaHandle* AssignGa(GaHandle* i, GaHandle* other)
{
*(long*)i = (*(long*)other);
// Attaches to the newly copied polygon set. The copy happens first because the attach call reads
// the field's new value.
AttachPolygonSetHandle(i, (PolygonSet*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseGa(GaHandle* i)
{
DetachPolygonSetHandle(i, (PolygonSet*)(*(long*)i));
}

internal unsafe static GaHandle* AssignGaRecursive(GaHandle* i, GaHandle* other)
{
return AssignGaRecursive(i, (PolygonSet*)(*(long*)other));
}

internal unsafe static PolygonSet* GetGaPolygonSet(GaHandle* i)
{
return (PolygonSet*)(*(long*)i);
}

internal unsafe static PolygonSet* GetGaPolygonSetPointer(GaHandle* i)
{
return (PolygonSet*)(*(long*)i);
}

internal unsafe static ElementHandle* SetItImage(ElementHandle* i, ImageTexture2DGL* obj)
{
*(long*)i = (long)obj;
AttachImageTexture2DHandle(i, (ImageTexture2DGL*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseIt(ElementHandle* i)
{
DetachImageTexture2DHandle(i, (ImageTexture2DGL*)(*(long*)i));
}

internal unsafe static ImageTexture2DGL* GetItImage(ElementHandle* i)
{
return (ImageTexture2DGL*)(*(long*)i);
}

internal unsafe static ImageTexture2DGL* GetItImagePointer(ElementHandle* i)
{
return (ImageTexture2DGL*)(*(long*)i);
}

internal unsafe static FsHandle* SetFsThing(FsHandle* i, SceneThing* obj)
{
*(long*)i = (long)obj;
AttachSceneThingHandle(i, (SceneThing*)(*(long*)i));
return i;
}

[SpecialName]
internal unsafe static FsHandle* AssignFs(FsHandle* i, FsHandle* other)
{
*(long*)i = (*(long*)other);
AttachSceneThingHandle(i, (SceneThing*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseFs(FsHandle* i)
{
DetachSceneThingHandle(i, (SceneThing*)(*(long*)i));
}

internal unsafe static SceneThing* GetFsThing(FsHandle* i)
{
return (SceneThing*)(*(long*)i);
}

internal unsafe static SceneThing* GetFsThingPointer(FsHandle* i)
{
return (SceneThing*)(*(long*)i);
}

internal unsafe static void ReleaseKf(IndexHandle* i)
{
// Detaches the TexGen object named by the field without clearing the field.
DetachTexGenHandle(i, (TexGenGL*)(*(long*)i));
}

internal unsafe static TexGenGL* GetKfTexGen(IndexHandle* i)
{
return (TexGenGL*)(*(long*)i);
}

internal unsafe static FxHandle* InitFx(FxHandle* i)
{
*(long*)i = 0L;
return i;
}

[SpecialName]
internal unsafe static FxHandle* AssignFx(FxHandle* i, FxHandle* other)
{
*(long*)i = (*(long*)other);
AttachImageHandle(i, (Image*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseFx(FxHandle* i)
{
DetachImageHandle(i, (Image*)(*(long*)i));
}

internal unsafe static Image* GetFxImage(FxHandle* i)
{
return (Image*)(*(long*)i);
}

internal unsafe static Image* GetFxImagePointer(FxHandle* i)
{
return (Image*)(*(long*)i);
}

internal unsafe static FaceHandle* SetFuObject(FaceHandle* i, StencilRecord* obj)
{
*(long*)i = (long)obj;
AttachKuHandle(i, (StencilRecord*)(*(long*)i));
return i;
}

[SpecialName]
internal unsafe static FaceHandle* AssignFu(FaceHandle* i, FaceHandle* other)
{
*(long*)i = (*(long*)other);
AttachKuHandle(i, (StencilRecord*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseFu(FaceHandle* i)
{
DetachKuHandle(i, (StencilRecord*)(*(long*)i));
}

internal unsafe static StencilRecord* GetFuObject(FaceHandle* i)
{
return (StencilRecord*)(*(long*)i);
}

internal unsafe static StencilRecord* GetFuObjectPointer(FaceHandle* i)
{
return (StencilRecord*)(*(long*)i);
}

internal unsafe static ClassInfo* GetKxClassInfo(KxHandle* i)
{
// Ignores the instance pointer and returns one class descriptor shared by all instances.
return KxStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsKxFlagSet(KxHandle* i)
{
// Returns a static flag, so the answer is the same for every handle passed in.
return kxFlag;
}

internal unsafe static ClassInfo* GetLeClassInfo(GeometryState* i)
{
return LeStaticClassInfo();
}

internal unsafe static ClassInfo* GetLfClassInfo(LfHandle* i)
{
return LfStaticClassInfo();
}

internal unsafe static ClassInfo* GetKzClassInfo(KzHandle* i)
{
return KzStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsKzFlagSet(KzHandle* i)
{
return kzFlag;
}

internal unsafe static ClassInfo* GetLgClassInfo(FrameState* i)
{
return LgStaticClassInfo();
}

internal unsafe static ClassInfo* GetLhClassInfo(LhHandle* i)
{
return LhStaticClassInfo();
}

internal unsafe static ClassInfo* GetLbClassInfo(LbHandle* i)
{
return LbStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsLbFlagSet(LbHandle* i)
{
return lbFlag;
}

internal unsafe static ClassInfo* GetLiClassInfo(ClipState* i)
{
return LiStaticClassInfo();
}

internal unsafe static ClassInfo* GetLjClassInfo(LjHandle* i)
{
return LjStaticClassInfo();
}

internal unsafe static ClassInfo* GetLdClassInfo(LdHandle* i)
{
return LdStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsLdFlagSet(LdHandle* i)
{
return ldFlag;
}

internal unsafe static ClassInfo* GetLkClassInfo(MaterialState* i)
{
return LkStaticClassInfo();
}

internal unsafe static ClassInfo* GetLlClassInfo(LlHandle* i)
{
return LlStaticClassInfo();
}

internal unsafe static LoHandle* SetLoShapeMaterial(LoHandle* i, ShapeMaterialGL* obj)
{
*(long*)i = (long)obj;
AttachShapeMaterialHandle(i, (ShapeMaterialGL*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseLo(LoHandle* i)
{
DetachShapeMaterialHandle(i, (ShapeMaterialGL*)(*(long*)i));
}

internal unsafe static ShapeMaterialGL* GetLoShapeMaterial(LoHandle* i)
{
return (ShapeMaterialGL*)(*(long*)i);
}

internal unsafe static ShapeMaterialGL* GetLoShapeMaterialPointer(LoHandle* i)
{
return (ShapeMaterialGL*)(*(long*)i);
}

internal unsafe static ClassInfo* GetLqClassInfo(LqHandle* i)
{
return LqStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsLqFlagSet(LqHandle* i)
{
return lqFlag;
}

internal unsafe static ClassInfo* GetLrClassInfo(CameraState* i)
{
return LrStaticClassInfo();
}

internal unsafe static ClassInfo* GetLsClassInfo(LsHandle* i)
{
return LsStaticClassInfo();
}

internal unsafe static ClassInfo* GetLvClassInfo(LvHandle* i)
{
return LvStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsLvFlagSet(LvHandle* i)
{
return lvFlag;
}

internal unsafe static ClassInfo* GetLyClassInfo(SceneNodeState* i)
{
return LyStaticClassInfo();
}

internal unsafe static ClassInfo* GetLzClassInfo(LzHandle* i)
{
return LzStaticClassInfo();
}

internal unsafe static ClassInfo* GetLxClassInfo(LxHandle* i)
{
return LxStaticClassInfo();
}

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe static bool IsLxFlagSet(LxHandle* i)
{
return lxFlag;
}

internal unsafe static ClassInfo* GetMaClassInfo(BufferState* i)
{
return MaStaticClassInfo();
}

internal unsafe static ClassInfo* GetMbClassInfo(MbHandle* i)
{
return MbStaticClassInfo();
}

internal unsafe static MeString* AssignMeCString(MeString* i, sbyte* _Ptr)
{
*(long*)i = (long)_Ptr;
return i;
}

internal unsafe static void DestroyMe(MeString* i)
{
delete((void*)(*(long*)i));
}

internal unsafe static sbyte* GetMeData(MeString* i)
{
return (sbyte*)(*(long*)i);
}

internal unsafe static sbyte* ReleaseMeData(MeString* i)
{
sbyte* result = default(sbyte*);
// Hands the buffer to the caller and zeroes the field, so the MeString no longer refers to the
// buffer it released.
sbyte* ptr = (sbyte*)(*(long*)i);
*(long*)i = 0L;
result = ptr;
return result;
}

internal unsafe static FvHandle* SetFvObject(FvHandle* i, Viewport* obj)
{
*(long*)i = (long)obj;
AttachMfHandle(i, (Viewport*)(*(long*)i));
return i;
}

[SpecialName]
internal unsafe static FvHandle* AssignFv(FvHandle* i, FvHandle* other)
{
*(long*)i = (*(long*)other);
AttachMfHandle(i, (Viewport*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseFv(FvHandle* i)
{
DetachMfHandle(i, (Viewport*)(*(long*)i));
}

internal unsafe static Viewport* GetFvObject(FvHandle* i)
{
return (Viewport*)(*(long*)i);
}

internal unsafe static Viewport* GetFvObjectPointer(FvHandle* i)
{
return (Viewport*)(*(long*)i);
}

internal unsafe static uint* GetHzUintNull(ClusterRecord* i)
{
// Returns null for any record, without reading it.
return null;
}

internal unsafe static SharedObj* GetHzSharedNull(ClusterRecord* i)
{
return null;
}

internal unsafe static ClassInfo* GetHzClassInfo(ClusterRecord* i)
{
// Ignores the record and returns the static class descriptor.
return HzStaticClassInfo();
}

internal unsafe static MhHandle* SetMhTextureUnit(MhHandle* i, TextureUnitSettingGL* obj)
{
*(long*)i = (long)obj;
AttachTextureUnitSetting(i, (TextureUnitSettingGL*)(*(long*)i));
return i;
}

internal unsafe static void ReleaseMh(MhHandle* i)
{
DetachTextureUnitSetting(i, (TextureUnitSettingGL*)(*(long*)i));
}

internal unsafe static TextureUnitSettingGL* GetMhTextureUnit(MhHandle* i)
{
return (TextureUnitSettingGL*)(*(long*)i);
}

internal unsafe static TextureUnitSettingGL* GetMhTextureUnitPointer(MhHandle* i)
{
return (TextureUnitSettingGL*)(*(long*)i);
}
}
