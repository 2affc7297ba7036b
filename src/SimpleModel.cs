/*
 * Generic id, caption and string value triple used as a simple data item.
 */
using Android.Graphics;

namespace Canteen.Droid
{
	public class SimpleModel
	{
		public int Id { get; set; }

		public string Caption { get; set; }

		public string Value { get; set; }
	}
}
