/*
 * An empty class with no members.
 */
namespace Ixvotix.UserLabBasic.Native
{
	public class TULBasicLabelElement
	{
	}
}
