/*
 * The constructor calls NativeModule.fc() first, and if that call throws, the base designer is
 * disposed before the exception propagates.
 */
using Vcl;

namespace Ixvotix.Design.UserLabBasic
{
	public class LocalComponentDesigner : VclComponentDesigner
	{
		public LocalComponentDesigner()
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
