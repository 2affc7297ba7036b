/*
 * Data holder for one material, carrying only its name.
 */
using Android.Graphics;

namespace Canteen.Droid
{
	public class MaterialModel
	{
		public string Name
		{
			get;
			set;
		}
	}
}
