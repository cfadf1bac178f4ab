using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CrtImplementationDetails;
using Call = Ixvotix.UserLabBasic.Native.Call;

internal partial class NativeModule {
	// The process-wide part: bc marks the class registrations done, be the native part done, bd the teardown
	// owed, bn the C runtime started by this module.
	[FixedAddressValueType]
	internal static bool bc;

	[FixedAddressValueType]
	internal static bool bd;

	[FixedAddressValueType]
	internal static bool be;

	[FixedAddressValueType]
	internal static bool bn;

	// Domains that started the module and have not shut it down yet.
	[FixedAddressValueType]
	internal static int bf;

	// The process-wide exit list set up by _initatexit_m: its encoded begin and end, and its capacity.
	[FixedAddressValueType]
	internal unsafe static void* bs;

	[FixedAddressValueType]
	internal unsafe static void* bt;

	[FixedAddressValueType]
	internal static uint br;

	// Managed code never runs inside the native DllMain or vcclrit entry here.
	[FixedAddressValueType]
	internal static uint __native_dllmain_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static uint __native_vcclrit_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static __enative_startup_state __native_startup_state;

	// The native component library that fb() loads, and its handle once loaded.
	internal static string VclLibraryName = "UserLabBasicVcl.dll";

	[FixedAddressValueType]
	internal static int VclLibrary;

	internal unsafe static int fb()
	{
		// Loaded the first time it is asked for and kept; a library that could not be loaded is tried again.
		if (VclLibrary == 0)
		{
			IntPtr name = Marshal.StringToHGlobalAnsi(VclLibraryName);
			VclLibrary = (int)VCL_LoadLibrary((sbyte*)name.ToPointer());
			Marshal.FreeHGlobal(name);
		}
		return VclLibrary;
	}

	internal unsafe static void fc()
	{
		// Module startup, once per domain: later callers find it done.
		if (Initialized != 0)
		{
			return;
		}
		LanguageSupport languageSupport;
		ConstructLanguageSupport(&languageSupport);
		try
		{
			InitializeLanguageSupport(&languageSupport);
		}
		finally
		{
			DestructLanguageSupport(&languageSupport);
		}
	}

	internal unsafe static void dy(LanguageSupport* t)
	{
		IsDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
		// The module has no vtables to fix up.
		InitializedVtables = Progress.State.Started;
		InitializedVtables = Progress.State.Completed;
		if (NeedsInitialization())
		{
			InitializeDefaultAppDomain(t);
		}
		InitializedPerAppDomain = Progress.State.Started;
		_initatexit_app_domain();
		InitializedPerAppDomain = Progress.State.Completed;
		InitializeUninitializer(t);
		Initialized = 1;
	}

	internal unsafe static void dj()
	{
		// From here on even a failed startup owes the process-wide teardown.
		bd = true;
		_initatexit_m();
		InitializedNative = Progress.State.Started;
		if (dg() && !be && __native_startup_state == __enative_startup_state.__uninitialized)
		{
			// The C runtime has no initializers to run; it is marked as started by this module, so teardown ends it.
			__native_startup_state = __enative_startup_state.__initializing;
			bn = true;
			__native_startup_state = __enative_startup_state.__initialized;
			be = true;
		}
		InitializedNative = Progress.State.Completed;
		InitializedPerProcess = Progress.State.Started;
		if (df() && !bc)
		{
			Call.TULImage.TLPCompRegisterClass__ image;
			RegisterImageClass(&image);
			Call.TULImageLayer.TLPCompRegisterClass__ imageLayer;
			RegisterImageLayerClass(&imageLayer);
			Call.TULImageElement.TLPCompRegisterClass__ imageElement;
			RegisterImageElementClass(&imageElement);
			Call.TULImageMatrixLayer.TLPCompRegisterClass__ imageMatrixLayer;
			RegisterImageMatrixLayerClass(&imageMatrixLayer);
			Call.TULBasicLabel.TLPCompRegisterClass__ basicLabel;
			RegisterBasicLabelClass(&basicLabel);
			Call.TULLabel.TLPCompRegisterClass__ label;
			RegisterLabelClass(&label);
			Call.TULLabelLayer.TLPCompRegisterClass__ labelLayer;
			RegisterLabelLayerClass(&labelLayer);
			Call.TULBasicLabelElement.TLPCompRegisterClass__ basicLabelElement;
			RegisterBasicLabelElementClass(&basicLabelElement);
			Call.TULAnalogLabelElement.TLPCompRegisterClass__ analogLabelElement;
			RegisterAnalogLabelElementClass(&analogLabelElement);
			Call.TULTimeLabelElement.TLPCompRegisterClass__ timeLabelElement;
			RegisterTimeLabelElementClass(&timeLabelElement);
			Call.TULExternalLabelElement.TLPCompRegisterClass__ externalLabelElement;
			RegisterExternalLabelElementClass(&externalLabelElement);
			Call.TULExternalLabelMatrixLayer.TLPCompRegisterClass__ externalLabelMatrixLayer;
			RegisterExternalLabelMatrixLayerClass(&externalLabelMatrixLayer);
			bc = true;
		}
		InitializedPerProcess = Progress.State.Completed;
	}

	// The module has process-wide managed initializers: the class registrations.
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool df()
	{
		return true;
	}

	// The module has a native part: the C runtime, which the teardown ends with _cexit.
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool dg()
	{
		return true;
	}

	internal unsafe static void eb()
	{
		if (NeedsUninitialization())
		{
			UninitializeDefaultDomainCallback(null);
		}
	}

	internal unsafe static void en(object value)
	{
		LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static object eo()
	{
		ValueType lockHandle = GetLockHandle();
		return lockHandle == null ? null : ((GCHandle)lockHandle).Target;
	}

	internal unsafe static void ep()
	{
		ValueType lockHandle = GetLockHandle();
		if (lockHandle != null)
		{
			((GCHandle)lockHandle).Free();
			LockHandle = null;
		}
	}

	internal unsafe static void _exit_callback()
	{
		FreeExitList(ref bs, ref bt, ref br);
	}

	internal unsafe static void _app_exit_callback()
	{
		FreeExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	// Frees a list set up by _initatexit_m or _initatexit_app_domain and gives back the lock reference it took.
	// Nothing adds exit functions, so there are none to run; a list never set up, or already freed, is null.
	internal unsafe static void FreeExitList(ref void* begin, ref void* end, ref uint size)
	{
		if (begin != null)
		{
			Marshal.FreeHGlobal(new IntPtr(_decode_pointer(begin)));
			begin = null;
			end = null;
			size = 0;
			ReleaseLock();
		}
	}
}
