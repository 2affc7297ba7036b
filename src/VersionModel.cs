using Android.Graphics;

namespace Canteen.Droid
{
	/// <summary>
	/// Version record: a numeric code stored as float, plus a URL.
	/// </summary>
	public class VersionModel
	{
		public float Code { get; set; }

		public string Url { get; set; }
	}
}
