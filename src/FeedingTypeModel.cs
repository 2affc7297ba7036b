/*
 * Selectable feeding-type item with an id, caption and checked flag, usable wherever IChecked is
 * expected.
 */
using Android.Graphics;

namespace Canteen.Droid
{
	public class FeedingTypeModel : IChecked
	{
		public int Id
		{
			get;
			set;
		}

		public string Caption
		{
			get;
			set;
		}

		public bool Checked
		{
			get;
			set;
		}
	}
}
