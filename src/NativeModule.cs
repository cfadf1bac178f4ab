/*
 * Holds the load-time and unload-time state of a module that mixes native and managed code, and
 * resolves names to function addresses in a native library. InitializeLanguageSupport counts the
 * domain in bf and then runs dy(t). If that fails, it undoes the count through Cleanup and
 * rethrows with the message that the GCHandle cookie holds at that moment, which is the last text
 * stored by SetCookieTarget. Unloading goes through OnDomainUnload, which is hooked to both
 * DomainUnload and ProcessExit, acts once per domain and calls eb() when the count reaches zero. A
 * reference-counted lock object backs EnterLock and ExitLock and gates the setup of the at-exit
 * lists. Each Register*Class method maps a TUL name to a managed type name, and each Get*Function
 * method falls back to a parent getter, with GetBaseFunction at the end of every chain.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;

internal partial class NativeModule {
	/// <summary>
	/// FixedAddressValueType keeps each of these static value fields at one fixed address for its
	/// lifetime, so native code can keep pointers to them.
	/// </summary>
	[FixedAddressValueType]
	internal static int Uninitialized;

	[FixedAddressValueType]
	internal static Progress.State InitializedPerAppDomain;

	[FixedAddressValueType]
	internal static bool IsDefaultDomain;

	[FixedAddressValueType]
	internal static Progress.State InitializedNative;

	[FixedAddressValueType]
	internal static int Initialized;

	[FixedAddressValueType]
	internal static Progress.State InitializedVtables;

	[FixedAddressValueType]
	internal static Progress.State InitializedPerProcess;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static void* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal unsafe static void* __onexitend_app_domain;

	/// <summary>
	/// This holds the raw GCHandle value for the lock object. Null makes GetLockHandle return null,
	/// and both AddLockReference and ReplaceLockObject set it to null before they call en.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* LockHandle;

	/// <summary>
	/// This counts AddLockReference and InitializeLock calls that RemoveLockReference or
	/// ReleaseLock have not yet matched. A decrement that brings it to 0 calls ep().
	/// </summary>
	[FixedAddressValueType]
	internal static int LockReferenceCount;

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* _getFiberPtrId();

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_amsg_exit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void _amsg_exit(int errorNumber);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void __security_init_cookie();

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void Sleep(uint milliseconds);

	/// <summary>
	/// The cookie's message and the original failure are wrapped together, so the caller sees the
	/// text of the step that failed and keeps the cause as InnerException.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void ThrowModuleLoadException(string message, Exception innerException)
	{
		throw new Exception(message, innerException);
	}

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CxxThrowException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ThrowModuleLoadException(string message);

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CxxThrowException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void RaiseModuleError();

	/// <summary>
	/// FindAll drops the null arguments before the array reaches AggregateException, which rejects
	/// null inner exceptions. If both arguments are null, the result is an AggregateException with
	/// no inner exceptions.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void ThrowCleanupException(Exception innerException, Exception cleanupException)
	{
		throw new AggregateException(Array.FindAll(new[] { innerException, cleanupException }, e => e != null));
	}

	[SuppressUnmanagedCodeSecurity]
	public static void RegisterDomainUnload(EventHandler handler)
	{
		// The default domain is never unloaded; process exit is its unload.
		AppDomain.CurrentDomain.DomainUnload += handler;
		// Both events get the same handler, so it can be raised twice in one domain. The
		// Uninitialized exchange in OnDomainUnload lets only the first run do any work.
		AppDomain.CurrentDomain.ProcessExit += handler;
	}

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void _cexit();

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* _encode_pointer(void* pointer);

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* _decode_pointer(void* pointer);

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* _encoded_null();

	[DllImport("msvcr120.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "LoadLibraryA", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* VCL_LoadLibrary(sbyte* fileName);

	[DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetProcAddress", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe extern static int VCL_GetFunction(int library, sbyte* function_name);

	[SuppressUnmanagedCodeSecurity]
	public unsafe static int GetBaseFunction(sbyte* function_name)
	{
		// The root of every lookup chain: nothing names another library than the one fb() loaded.
		return VCL_GetFunction(fb(), function_name);
	}

	/// <summary>
	/// uint.MaxValue is the value that marks "not inside DllMain"; any other reason value counts as
	/// inside.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInDllMain()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	/// <summary>
	/// The values 1 and 0 are the Windows DLL_PROCESS_ATTACH and DLL_PROCESS_DETACH reason codes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessAttach()
	{
		return __native_dllmain_reason == 1u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessDetach()
	{
		return __native_dllmain_reason == 0u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInVcclrit()
	{
		return __native_vcclrit_reason != uint.MaxValue;
	}

	/// <summary>
	/// This returns true outside DllMain, and also inside DllMain when a vcclrit reason is set.
	/// Otherwise it returns true only for reasons other than attach and detach. For example, thread
	/// attach (2) gives true, and process attach (1) gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		if (!IsInDllMain())
		{
			return true;
		}
		if (IsInVcclrit())
		{
			return true;
		}
		return !IsInProcessAttach() && !IsInProcessDetach();
	}

	/// <summary>
	/// This has the same void* to int shape as UninitializeDefaultDomainCallback but does no work;
	/// it ignores the cookie and always returns 0.
	/// </summary>
	internal unsafe static int DoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// The second clause checks be == false and the state __uninitialized.
	/// UninitializeDefaultDomainCallback restores exactly these (the state only when bn was set),
	/// so after that callback a later check can ask for initialization again if dg() holds.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		return (df() && !bc) || (dg() && !be && __native_startup_state == __enative_startup_state.__uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsUninitialization()
	{
		return bd;
	}

	internal static void ResetInitialized()
	{
		Initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		Uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		IsDefaultDomain = false;
	}

	internal static void ResetInitializedVtables()
	{
		InitializedVtables = Progress.State.NotStarted;
	}

	internal static void ResetInitializedNative()
	{
		InitializedNative = Progress.State.NotStarted;
	}

	internal static void ResetInitializedPerProcess()
	{
		InitializedPerProcess = Progress.State.NotStarted;
	}

	internal static void ResetInitializedPerAppDomain()
	{
		InitializedPerAppDomain = Progress.State.NotStarted;
	}

	/// <summary>
	/// The catch in InitializeLanguageSupport reads back whatever string the cookie holds when a
	/// failure happens. Storing this step's message first means a failure in dj() is reported with
	/// this text.
	/// </summary>
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* t)
	{
		SetCookieTarget((_GCHandleCookie*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		dj();
	}

	/// <summary>
	/// The message is stored before registering, so a failure in RegisterDomainUnload is reported
	/// as a registration failure.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(LanguageSupport* t)
	{
		SetCookieTarget((_GCHandleCookie*)t, "The C++ module failed to load during registration for the unload events.\n");
		RegisterDomainUnload(new EventHandler(OnDomainUnload));
	}

	internal static void UninitializeAppDomain()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// The cookie is ignored and the result is always 0. bc and be are cleared whatever the value
	/// of bn.
	/// </summary>
	internal unsafe static int UninitializeDefaultDomainCallback(void* cookie)
	{
		_exit_callback();
		bc = false;
		if (bn)
		{
			// _cexit runs the C runtime's exit-time cleanup without ending the process. Because bn
			// is cleared afterwards, a second call to this callback skips both the cleanup and the
			// state reset.
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			bn = false;
		}
		be = false;
		return 0;
	}

	/// <summary>
	/// This acts only when Initialized is nonzero and this call is the one that swaps Uninitialized
	/// from 0 to 1. Any later call in the same domain, such as ProcessExit after DomainUnload,
	/// finds 1 and returns at once.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
		{
			// For example, with two domains counted, bf is 2: the first unload brings it to 1 and
			// skips eb(), and the second brings it to 0 and calls eb().
			bool lastDomain = Interlocked.Decrement(ref bf) == 0;
			_app_exit_callback();
			if (lastDomain)
			{
				eb();
			}
		}
	}

	/// <summary>
	/// This undoes the bf increment made in InitializeLanguageSupport, using the same decrement,
	/// callback and last-domain test as OnDomainUnload. If cleanup itself throws, the original
	/// failure and the cleanup failure are thrown together as one AggregateException.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup(LanguageSupport* t, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref bf) == 0;
			UninitializeAppDomain();
			if (lastDomain)
			{
				eb();
			}
		}
		catch (Exception exception)
		{
			ThrowCleanupException(innerException, exception);
		}
		catch
		{
			// A non-Exception throw gives no object to pass on, so only innerException goes into
			// the aggregate.
			ThrowCleanupException(innerException, null);
		}
	}

	/// <summary>
	/// This is the entry point for setting up the module in a domain. On any failure it throws,
	/// with the cookie's current message as the text and the caught exception, if there is one, as
	/// the cause.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeLanguageSupport(LanguageSupport* t)
	{
		bool domainCounted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetCookieTarget((_GCHandleCookie*)t, "The C++ module failed to load.\n");
			// The increment sits in a finally block inside a constrained region so it cannot be
			// cut short after it runs; domainCounted then tells the catch whether Cleanup must undo it.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref bf);
				domainCounted = true;
			}
			dy(t);
		}
		catch (Exception exception)
		{
			// If Cleanup throws, its AggregateException propagates from here and
			// ThrowModuleLoadException is never reached.
			if (domainCounted)
			{
				Cleanup(t, exception);
			}
			ThrowModuleLoadException(GetCookieTarget((_GCHandleCookie*)t), exception);
		}
		catch
		{
			if (domainCounted)
			{
				Cleanup(t, null);
			}
			ThrowModuleLoadException(GetCookieTarget((_GCHandleCookie*)t), null);
		}
	}

	/// <summary>
	/// The LanguageSupport block is handled as a cookie: its first int holds the GCHandle value,
	/// and the same pointer is returned.
	/// </summary>
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* t)
	{
		ConstructCookie((_GCHandleCookie*)t);
		return t;
	}

	internal unsafe static void DestructLanguageSupport(LanguageSupport* t)
	{
		DestructCookie((_GCHandleCookie*)t);
	}

	/// <summary>
	/// This allocates a normal GCHandle with a null target and stores its IntPtr value as an int in
	/// the first field. It must run before SetCookieTarget or GetCookieTarget.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static _GCHandleCookie* ConstructCookie(_GCHandleCookie* t)
	{
		*(int*)t = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
		return t;
	}

	/// <summary>
	/// After the handle is freed, the stored value is set to 0. A later Set or Get on the same
	/// cookie would then pass IntPtr.Zero to GCHandle.FromIntPtr, which throws
	/// InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void DestructCookie(_GCHandleCookie* t)
	{
		GCHandle.FromIntPtr(new IntPtr(*(int*)t)).Free();
		*(int*)t = 0;
	}

	/// <summary>
	/// This replaces the handle's target in place and leaves the stored handle value unchanged, so
	/// every reader of the same cookie sees the new string.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static _GCHandleCookie* SetCookieTarget(_GCHandleCookie* t, string value)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)t));
		gcHandle.Target = value;
		return t;
	}

	/// <summary>
	/// This returns null while no message has been set, because ConstructCookie allocates the
	/// handle with a null target.
	/// </summary>
	internal unsafe static string GetCookieTarget(_GCHandleCookie* t)
	{
		return (string)GCHandle.FromIntPtr(new IntPtr(*(int*)t)).Target;
	}

	/// <summary>
	/// The handle is returned boxed as a ValueType, so null can stand for "no handle stored".
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		if (LockHandle != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(LockHandle));
		}
		return null;
	}

	[DebuggerStepThrough]
	internal unsafe static void ReplaceLockObject(object value)
	{
		LockHandle = null;
		en(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return eo() != null;
	}

	/// <summary>
	/// Only the first reference, when eo() returns null, creates a new object, passes it to en and
	/// resets the count. For example, a fresh state ends with the count at 1, and a second call
	/// raises it to 2 without creating anything.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void AddLockReference()
	{
		if (!IsLockInitialized())
		{
			object value = new object();
			LockHandle = null;
			en(value);
			LockReferenceCount = 0;
		}
		LockReferenceCount++;
	}

	/// <summary>
	/// Only the decrement that reaches exactly 0 calls ep(). Further decrements make the count
	/// negative without calling ep() again.
	/// </summary>
	[DebuggerStepThrough]
	internal static void RemoveLockReference()
	{
		LockReferenceCount--;
		if (LockReferenceCount == 0)
		{
			ep();
		}
	}

	/// <summary>
	/// Monitor.Enter throws ArgumentNullException when eo() returns null, so this needs the lock to
	/// be initialized first.
	/// </summary>
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		Monitor.Enter(eo());
	}

	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(eo());
	}

	/// <summary>
	/// This returns false without entering when eo() is null. A caller should pair TryExitLock only
	/// with a true result here.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			Monitor.Enter(eo());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			Monitor.Exit(eo());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// This always adds a reference, then reports whether eo() is non-null afterwards. ReleaseLock
	/// is the matching call.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockReference();
		return IsLockInitialized();
	}

	/// <summary>
	/// This runs the same steps as RemoveLockReference.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		LockReferenceCount--;
		if (LockReferenceCount == 0)
		{
			ep();
		}
	}

	/// <summary>
	/// This returns 1 only when the lock is available. In that case a 128-byte block is allocated,
	/// and its encoded address becomes both bs and bt, with br set to 32. Otherwise it returns 0
	/// and touches none of them.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (InitializeLock())
		{
			IntPtr list = Marshal.AllocHGlobal(128);
			// The stored value is the encoded pointer, so it must go through _decode_pointer
			// before anyone uses it as an address.
			bs = _encode_pointer(list.ToPointer());
			bt = bs;
			br = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Unlike _initatexit_m, this returns 1 even when InitializeLock fails. In that case the begin,
	/// end and size fields are left untouched.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (InitializeLock())
		{
			IntPtr list = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = _encode_pointer(list.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// The handle comes from the module that defines ThisModule, so every token given to
	/// ResolveFunctionPointer must belong to that module.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The incoming pointer value is treated as a method metadata token, resolved within this
	/// module, and turned into that method's native entry point. ResolveMethodHandle throws for a
	/// token that does not name a method in the module.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	/// <summary>
	/// Each Register*Class method records the TUL class name against a managed type name and
	/// returns t unchanged.
	/// </summary>
	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULImage.TLPCompRegisterClass__* RegisterImageClass(Ixvotix.UserLabBasic.Native.Call.TULImage.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULImage", "Ixvotix.UserLabBasic.Image");
		return t;
	}

	/// <summary>
	/// The first nonzero address found wins. A 0 result from GetProcAddress sends the same name one
	/// level up, so GetImageFunction falls back straight to GetBaseFunction.
	/// </summary>
	internal unsafe static int GetImageFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBaseFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULImageLayer.TLPCompRegisterClass__* RegisterImageLayerClass(Ixvotix.UserLabBasic.Native.Call.TULImageLayer.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULImageLayer", "Ixvotix.UserLabBasic.ImageLayer");
		return t;
	}

	/// <summary>
	/// The fallback chain is ImageLayer, then Image, then base, so at most three lookups run.
	/// </summary>
	internal unsafe static int GetImageLayerFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetImageFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULImageElement.TLPCompRegisterClass__* RegisterImageElementClass(Ixvotix.UserLabBasic.Native.Call.TULImageElement.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULImageElement", "Ixvotix.UserLabBasic.ImageElement");
		return t;
	}

	internal unsafe static int GetImageElementFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetImageFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULImageMatrixLayer.TLPCompRegisterClass__* RegisterImageMatrixLayerClass(Ixvotix.UserLabBasic.Native.Call.TULImageMatrixLayer.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULImageMatrixLayer", "Ixvotix.UserLabBasic.ImageMatrixLayer");
		return t;
	}

	/// <summary>
	/// The fallback chain is ImageMatrixLayer, then ImageElement, then Image, then base.
	/// </summary>
	internal unsafe static int GetImageMatrixLayerFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetImageElementFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULBasicLabel.TLPCompRegisterClass__* RegisterBasicLabelClass(Ixvotix.UserLabBasic.Native.Call.TULBasicLabel.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULBasicLabel", "Ixvotix.UserLabBasic.BasicLabel");
		return t;
	}

	/// <summary>
	/// This is the root of the label chains; it falls back directly to GetBaseFunction.
	/// </summary>
	internal unsafe static int GetBasicLabelFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBaseFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULLabel.TLPCompRegisterClass__* RegisterLabelClass(Ixvotix.UserLabBasic.Native.Call.TULLabel.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULLabel", "Ixvotix.UserLabBasic.Label");
		return t;
	}

	internal unsafe static int GetLabelFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBasicLabelFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULLabelLayer.TLPCompRegisterClass__* RegisterLabelLayerClass(Ixvotix.UserLabBasic.Native.Call.TULLabelLayer.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULLabelLayer", "Ixvotix.UserLabBasic.LabelLayer");
		return t;
	}

	/// <summary>
	/// The fallback chain is LabelLayer, then Label, then BasicLabel, then base.
	/// </summary>
	internal unsafe static int GetLabelLayerFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetLabelFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULBasicLabelElement.TLPCompRegisterClass__* RegisterBasicLabelElementClass(Ixvotix.UserLabBasic.Native.Call.TULBasicLabelElement.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULBasicLabelElement", "Ixvotix.UserLabBasic.BasicLabelElement");
		return t;
	}

	internal unsafe static int GetBasicLabelElementFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBasicLabelFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULAnalogLabelElement.TLPCompRegisterClass__* RegisterAnalogLabelElementClass(Ixvotix.UserLabBasic.Native.Call.TULAnalogLabelElement.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULAnalogLabelElement", "Ixvotix.UserLabBasic.AnalogLabelElement");
		return t;
	}

	/// <summary>
	/// The Analog, Time and External label elements all fall back to GetBasicLabelElementFunction,
	/// and from there through BasicLabel to base.
	/// </summary>
	internal unsafe static int GetAnalogLabelElementFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBasicLabelElementFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULTimeLabelElement.TLPCompRegisterClass__* RegisterTimeLabelElementClass(Ixvotix.UserLabBasic.Native.Call.TULTimeLabelElement.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULTimeLabelElement", "Ixvotix.UserLabBasic.TimeLabelElement");
		return t;
	}

	internal unsafe static int GetTimeLabelElementFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBasicLabelElementFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULExternalLabelElement.TLPCompRegisterClass__* RegisterExternalLabelElementClass(Ixvotix.UserLabBasic.Native.Call.TULExternalLabelElement.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULExternalLabelElement", "Ixvotix.UserLabBasic.ExternalLabelElement");
		return t;
	}

	internal unsafe static int GetExternalLabelElementFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetBasicLabelElementFunction(function_name);
		}
		return result;
	}

	internal unsafe static Ixvotix.UserLabBasic.Native.Call.TULExternalLabelMatrixLayer.TLPCompRegisterClass__* RegisterExternalLabelMatrixLayerClass(Ixvotix.UserLabBasic.Native.Call.TULExternalLabelMatrixLayer.TLPCompRegisterClass__* t)
	{
		Vcl.Native.Access.RegisterVclName("TULExternalLabelMatrixLayer", "Ixvotix.UserLabBasic.ExternalLabelMatrixLayer");
		return t;
	}

	/// <summary>
	/// This is the longest chain: ExternalLabelMatrixLayer, ExternalLabelElement,
	/// BasicLabelElement, BasicLabel, base. That makes five lookups, and 0 comes back only if all
	/// five fail.
	/// </summary>
	internal unsafe static int GetExternalLabelMatrixLayerFunction(sbyte* function_name)
	{
		int num = VCL_GetFunction(fb(), function_name);
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = GetExternalLabelElementFunction(function_name);
		}
		return result;
	}
}
