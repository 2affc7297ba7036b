/*
 * Holds a nested message status enum whose only value, Untreated, is zero.
 */
namespace Canteen.Droid
{
	public static class Enums
	{
		public enum MessageStatus
		{
			Untreated = 0
		}
	}
}
