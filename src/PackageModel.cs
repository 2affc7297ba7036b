/*
 * Empty model class with no members, so its instances carry no data.
 */
using Android.Graphics;
using Android.Util;

namespace Canteen.Droid
{
	public class PackageModel
	{
	}
}
