/*
 * _LoagVCLLibrary_ only returns the int that NativeModule.fb() returns.
 */
namespace Ixvotix.UserLabBasic.Native
{
	public class TULLabelLayer
	{
		public static int _LoagVCLLibrary_()
		{
			return NativeModule.fb();
		}
	}
}
