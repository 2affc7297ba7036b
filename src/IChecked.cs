/*
 * Read-only contract for an item that has a caption and a checked state.
 */
namespace Canteen.Droid
{
	public interface IChecked
	{
		string Caption { get; }

		bool Checked { get; }
	}
}
