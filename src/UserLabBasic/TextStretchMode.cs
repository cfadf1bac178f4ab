/*
 * Three text stretch modes; None is 0, so it is the enum's default value.
 */
namespace Ixvotix.UserLabBasic
{
	public enum TextStretchMode
	{
		Stretch = 2,
		Squeeze = 1,
		None = 0
	}
}
