using System.Runtime.CompilerServices;
using Vcl;

namespace Ixvotix.Design.UserLabBasic
{
	public class LocalComponentDesigner : VclComponentDesigner
	{
		public LocalComponentDesigner()
		{
			bool flag = false;
			try
			{
				// The designer is disposed if module startup fails, so no half-built instance
				// remains.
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
