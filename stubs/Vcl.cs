// Stand-in for the Vcl runtime assembly: the designer base classes and the name registry that this library uses.
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Vcl
{
	public class VclComponentDesigner : ComponentDesigner
	{
	}

	public class VclControlDesigner : ControlDesigner
	{
	}

	public class VclPropertyEditor
	{
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}

namespace Vcl.Native
{
	public static class Access
	{
		/// <summary>Native class name to .NET type name; a native name is registered once.</summary>
		public static readonly Dictionary<string, string> Names = new Dictionary<string, string>();

		public static void RegisterVclName(string nativeName, string managedName)
		{
			Names.Add(nativeName, managedName);
		}
	}
}
