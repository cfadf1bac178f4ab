/*
 * Drives the module's process-wide startup and teardown through the design-time and native
 * classes, then checks NativeModule's fields and the Access.Names registry. Restart tears the
 * module down and resets its flags so each test begins unstarted, and Find hands a name to a
 * lookup as ANSI text. All tests share this static state, so they depend on running one at a time.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Ixvotix.Design.UserLabBasic;
using Ixvotix.UserLabBasic.Native;
using Vcl.Native;
using Xunit;

// One class, so that the tests, which start and stop the process-wide module, run one at a time.
public unsafe class ModuleTests
{
	/// <summary>
	/// This matches the NativeModule Get...Function lookups, so their method groups convert to it.
	/// </summary>
	delegate int Lookup(sbyte* name);

	static int Find(Lookup lookup, string name)
	{
		// The ANSI copy lives in unmanaged memory and is freed in the finally block even when the
		// lookup throws.
		IntPtr text = Marshal.StringToHGlobalAnsi(name);
		try
		{
			return lookup((sbyte*)text.ToPointer());
		}
		finally
		{
			Marshal.FreeHGlobal(text);
		}
	}

	// Shuts the module down if it is started, so that the next designer starts it afresh.
	static void Restart()
	{
		NativeModule.OnDomainUnload(null, EventArgs.Empty);
		NativeModule.ResetInitialized();
		NativeModule.ResetUninitialized();
		// RegisterVclName uses Dictionary.Add, which throws ArgumentException on a duplicate key,
		// so the next start needs an empty registry.
		Access.Names.Clear();
	}

	[Fact]
	public void AnyDesignTimeClassStartsTheModuleAndRegistersEachClassNameOnce()
	{
		// Each type in TULImage's namespace is expected as exactly one registry key.
		var nativeClasses = typeof(TULImage).Assembly.GetTypes().Where(t => t.Namespace == typeof(TULImage).Namespace).Select(t => t.Name);
		foreach (Func<object> create in new Func<object>[] { () => new LocalComponentDesigner(), () => new LocalControlDesigner(), () => new LocalPropertyEditor() })
		{
			Restart();
			create();
			Assert.Equal(1, NativeModule.Initialized);
			Assert.Equal(__enative_startup_state.__initialized, NativeModule.__native_startup_state);
			// The registry refuses a name registered twice, so more designers would fail here.
			new LocalComponentDesigner();
			new LocalControlDesigner();
			new LocalPropertyEditor();
			// Started once: one lock reference for each of the two exit lists.
			Assert.Equal(2, NativeModule.LockReferenceCount);
			Assert.Equal(nativeClasses.OrderBy(n => n), Access.Names.Keys.OrderBy(n => n));
			// Each value is the key without its first three characters, under the namespace: the
			// key TULLabel gives Ixvotix.UserLabBasic.Label.
			Assert.All(Access.Names, name => Assert.Equal("Ixvotix.UserLabBasic." + name.Key.Substring(3), name.Value));
		}
	}

	[Fact]
	public void FailedStartupLeavesTheConstructorWithTheStageMessageAndIsCleanedUp()
	{
		Restart();
		// Taking the TULImage name first makes its registration's Add throw, which fails startup
		// in the default-domain stage.
		Access.RegisterVclName("TULImage", "Other");
		var error = Assert.Throws<Exception>(() => new LocalControlDesigner());
		Assert.Equal("The C++ module failed to load while attempting to initialize the default appdomain.\n", error.Message);
		Assert.IsType<ArgumentException>(error.InnerException);
		// The failed start is rolled back: nothing is initialized, no domain is counted, and both
		// exit lists and the lock handle are freed.
		Assert.Equal(0, NativeModule.Initialized);
		Assert.Equal(0, NativeModule.bf);
		Assert.True(NativeModule.bs == null && NativeModule.__onexitbegin_app_domain == null);
		Assert.Null(NativeModule.eo());
		Restart();
		new LocalControlDesigner();
		Assert.Equal(1, NativeModule.Initialized);
	}

	[Fact]
	public void EveryNativeClassLoadsTheSameLibraryAndNoneWhenItIsAbsent()
	{
		Func<int>[] loads =
		{
			TULImage._LoagVCLLibrary_, TULImageLayer._LoagVCLLibrary_, TULImageElement._LoagVCLLibrary_,
			TULImageMatrixLayer._LoagVCLLibrary_, TULLabel._LoagVCLLibrary_, TULLabelLayer._LoagVCLLibrary_,
			TULAnalogLabelElement._LoagVCLLibrary_, TULTimeLabelElement._LoagVCLLibrary_,
			TULExternalLabelElement._LoagVCLLibrary_, TULExternalLabelMatrixLayer._LoagVCLLibrary_
		};
		// fb caches the handle, so every class reports the one that was loaded first.
		int handle = loads[0]();
		Assert.NotEqual(0, handle);
		Assert.All(loads, load => Assert.Equal(handle, load()));
		string name = NativeModule.VclLibraryName;
		try
		{
			// Clearing the cached handle makes fb load again, now by a name that fails, so it
			// returns 0.
			NativeModule.VclLibrary = 0;
			NativeModule.VclLibraryName = "Absent.dll";
			Assert.All(loads, load => Assert.Equal(0, load()));
			// With no library, a lookup falls through its whole chain to nothing.
			Assert.Equal(0, Find(NativeModule.GetExternalLabelMatrixLayerFunction, "CreateComponent"));
		}
		finally
		{
			NativeModule.VclLibraryName = name;
			// Clearing the handle again makes the next call load the real library.
			NativeModule.VclLibrary = 0;
		}
		Assert.Equal(handle, loads[0]());
	}

	[Fact]
	public void EveryLookupFindsAnExportedEntryAndNothingForAMissingName()
	{
		Lookup[] lookups =
		{
			NativeModule.GetImageFunction, NativeModule.GetImageLayerFunction, NativeModule.GetImageElementFunction,
			NativeModule.GetImageMatrixLayerFunction, NativeModule.GetBasicLabelFunction, NativeModule.GetLabelFunction,
			NativeModule.GetLabelLayerFunction, NativeModule.GetBasicLabelElementFunction,
			NativeModule.GetAnalogLabelElementFunction, NativeModule.GetTimeLabelElementFunction,
			NativeModule.GetExternalLabelElementFunction, NativeModule.GetExternalLabelMatrixLayerFunction
		};
		// GetBaseFunction gives the reference entry that every class lookup must match.
		int entry = Find(NativeModule.GetBaseFunction, "CreateComponent");
		Assert.NotEqual(0, entry);
		Assert.All(lookups, lookup => Assert.Equal(entry, Find(lookup, "CreateComponent")));
		Assert.All(lookups, lookup => Assert.Equal(0, Find(lookup, "NoSuchEntry")));
	}

	[Fact]
	public void UnloadFreesTheExitListsAndTheLockAndResetsTheStartupStateOnce()
	{
		Restart();
		new LocalComponentDesigner();
		// Unloading the one started domain frees both exit lists, the lock handle and its
		// references, and returns the C runtime state to uninitialized.
		NativeModule.OnDomainUnload(null, EventArgs.Empty);
		Assert.True(NativeModule.bs == null && NativeModule.__onexitbegin_app_domain == null);
		Assert.Null(NativeModule.eo());
		Assert.Equal(0, NativeModule.LockReferenceCount);
		Assert.Equal(__enative_startup_state.__uninitialized, NativeModule.__native_startup_state);
		Assert.Equal(0, NativeModule.bf);
		// A second unload finds nothing to undo and leaves the counts at zero.
		NativeModule.OnDomainUnload(null, EventArgs.Empty);
		Assert.Equal(0, NativeModule.bf);
		Assert.Equal(0, NativeModule.LockReferenceCount);
	}
}
