/*
 * Service result codes: a ResultNum equal to Success (1) marks a successful call.
 */
namespace Canteen.Droid
{
	public enum EnumResult
	{
		Success = 1
	}
}
