using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
	internal class Progress
	{
		/// <summary>How far a startup stage got, so a failed load shows where it stopped.</summary>
		internal enum State
		{
			NotStarted,
			Started,
			Completed
		}
	}

	/// <summary>Holds the 4-byte GCHandle of the startup's cookie at its start.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _GCHandleCookie
	{
	}

	/// <summary>The startup state of one module load; it begins with its cookie.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport
	{
	}

	/// <summary>Names this module for GetThisModuleHandle.</summary>
	internal class ThisModule
	{
	}
}

internal struct _EXCEPTION_POINTERS
{
}

internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}
