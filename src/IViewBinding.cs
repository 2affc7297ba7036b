/*
 * A view binding that receives activity results and destruction, and raises Removed.
 */
using System;

namespace Canteen.Droid
{
	public interface IViewBinding
	{
		event Action<IViewBinding> Removed;

		bool Clickable { get; set; }

		void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data);

		void OnDestroy();
	}
}
