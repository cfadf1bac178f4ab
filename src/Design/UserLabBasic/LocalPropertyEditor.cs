using System.Runtime.CompilerServices;
using Vcl;

namespace Ixvotix.Design.UserLabBasic
{
	public class LocalPropertyEditor : VclPropertyEditor
	{
		public LocalPropertyEditor()
		{
			bool flag = false;
			try
			{
				// A failed module startup disposes the editor before the exception leaves the
				// constructor.
				NativeModule.fc();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(disposing: true);
				}
			}
		}
	}
}
