using System;
using Ixvotix.Design.UserLabBasic;
using Ixvotix.UserLabBasic.Native;

// A forms designer's use of the library: the design-time classes start the module, and the native
// classes load the component library.
class Program
{
	static void Main()
	{
		using (new LocalComponentDesigner())
		using (new LocalControlDesigner())
		{
			new LocalPropertyEditor();
		}
		foreach (var name in Vcl.Native.Access.Names)
		{
			Console.WriteLine(name.Key + " -> " + name.Value);
		}
		Console.WriteLine("TULImage library handle: " + TULImage._LoagVCLLibrary_());
		Console.WriteLine("TULLabel library handle: " + TULLabel._LoagVCLLibrary_());
	}
}
