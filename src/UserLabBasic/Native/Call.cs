// The registration objects whose construction (NativeModule.Register...Class) maps a native class name to its .NET type.

namespace Ixvotix.UserLabBasic.Native.Call.TULImage
{
	/// <summary>
	/// NativeModule.dj declares one of these on the stack and passes its address to
	/// RegisterImageClass; the struct has no fields, so only that call's effect matters.
	/// </summary>
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULImageLayer
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULImageElement
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULImageMatrixLayer
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULBasicLabel
{
	/// <summary>
	/// The twelve are used in this file's order, and dj sets bc only after the last one, so a
	/// failure partway means dj repeats all twelve on its next attempt.
	/// </summary>
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULLabel
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULLabelLayer
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULBasicLabelElement
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULAnalogLabelElement
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULTimeLabelElement
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULExternalLabelElement
{
	internal struct TLPCompRegisterClass__
	{
	}
}

namespace Ixvotix.UserLabBasic.Native.Call.TULExternalLabelMatrixLayer
{
	/// <summary>
	/// This is the final registration, and bc is set straight after it.
	/// </summary>
	internal struct TLPCompRegisterClass__
	{
	}
}
