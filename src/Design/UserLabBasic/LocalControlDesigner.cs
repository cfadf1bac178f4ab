using System.Runtime.CompilerServices;
using Vcl;

namespace Ixvotix.Design.UserLabBasic
{
	public class LocalControlDesigner : VclControlDesigner
	{
		public LocalControlDesigner()
		{
			bool flag = false;
			try
			{
				// If module startup throws, the partly built designer is disposed in finally
				// before the exception propagates.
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
