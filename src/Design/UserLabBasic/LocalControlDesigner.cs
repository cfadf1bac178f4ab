/*
 * The constructor calls NativeModule.fc() first, and if that call throws, the base designer is
 * disposed before the exception propagates.
 */
using Vcl;

namespace Ixvotix.Design.UserLabBasic
{
	public class LocalControlDesigner : VclControlDesigner
	{
		public LocalControlDesigner()
		{
			bool started = false;
			try
			{
				NativeModule.fc();
				started = true;
			}
			finally
			{
				if (!started)
				{
					base.Dispose(disposing: true);
				}
			}
		}
	}
}
