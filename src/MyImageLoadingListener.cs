/*
 * Fades in a loaded image only the first time this listener instance sees its URL; later loads of
 * the same URL show the image at once, without animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core.Display;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Canteen.Droid
{
	public class MyImageLoadingListener : SimpleImageLoadingListener
	{
		/// <summary>
		/// Grows by one entry for each distinct URL that loads successfully and is never trimmed;
		/// Contains scans it in order.
		/// </summary>
		private List<string> displayedImages = new List<string>();

		public override void OnLoadingComplete(string imageUrl, View view, Bitmap bitmap)
		{
			// A null bitmap from a failed load is not recorded, so a later successful load of that
			// URL still fades in.
			if (bitmap != null)
			{
				ImageView imageView = (ImageView)view;
				bool firstDisplay = !displayedImages.Contains(imageUrl);
				if (firstDisplay)
				{
					FadeInBitmapDisplayer.Animate(imageView, 500);
					displayedImages.Add(imageUrl);
				}

			}

		}
	}
}
