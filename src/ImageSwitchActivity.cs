/*
 * Full-screen image pager with one dot indicator per page. It takes parallel string arrays of full
 * and thumbnail URLs plus a start index from the intent. Each page loads the thumbnail into an
 * ImageView and then requests the full image into the same view, and tapping any image closes the
 * activity. PageSelected moves the focused dot to the current page.
 */
namespace Canteen.Droid
{
	using Android.App;
	using Android.OS;
	using Android.Runtime;
	using Android.Support.V4.View;
	using Android.Views;
	using Android.Widget;

	using Com.Nostra13.Universalimageloader.Core;
	using Com.Nostra13.Universalimageloader.Core.Listener;

	[Activity]
	public class ImageSwitchActivity : BaseActivity
	{
		private ViewPager viewPager;

		private ImageView[] tips;
		
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.SetContentView(Resource.Layout.ImageSwitch);

			var viewGroup = FindViewById<ViewGroup>(Resource.Id.info);
			
			this.viewPager = this.FindViewById<ViewPager>(Resource.Id.viewpager);

			var urls = Intent.GetStringArrayExtra("Urls");
			var thumbUrls = Intent.GetStringArrayExtra("ThumbnailUrls");
			// Defaults to the first page when no index is given.
			var index = Intent.GetIntExtra("Index", 0);

			this.viewPager.Adapter = new ImageSwitchAdapter(this, thumbUrls, urls);
			this.viewPager.PageSelected += this.PagerSelected;

			// One dot per page; the page count is the length of the full-URL array.
			this.tips = new ImageView[this.viewPager.Adapter.Count];

			for (int i = 0; i < this.tips.Length; i++)
			{
				var imageView = new ImageView(this);
				
				// Ten by ten pixels; the wrap-content layout parameters below are the ones passed
				// to AddView.
				imageView.LayoutParameters = new ViewGroup.LayoutParams(10, 10);
				this.tips[i] = imageView;
				
				if (i == 0)
				{
					this.tips[i].SetBackgroundResource(Resource.Drawable.page_indicator_focused);
				}
				else
				{
					this.tips[i].SetBackgroundResource(Resource.Drawable.page_indicator);
				}

				var layoutParams = new LinearLayout.LayoutParams(new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));

				layoutParams.LeftMargin = 5;
				layoutParams.RightMargin = 5;

				viewGroup.AddView(imageView, layoutParams);
			}

			this.viewPager.SetCurrentItem(index, false);
		}

		private void PagerSelected(object sender, ViewPager.PageSelectedEventArgs e)
		{
			for (int i = 0; i < this.tips.Length; i++)
			{
				if (i == e.Position)
				{
					this.tips[i].SetBackgroundResource(Resource.Drawable.page_indicator_focused);
				}
				else
				{
					this.tips[i].SetBackgroundResource(Resource.Drawable.page_indicator);
				}
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Disposes the adapter's managed peer when the activity is torn down.
			this.viewPager.Adapter.Dispose();
		}

		private class ImageSwitchAdapter : PagerAdapter
		{
			private DisplayImageOptions options;

			/// <summary>
			/// Used only for the thumbnail load; the full-size load passes no listener.
			/// </summary>
			private IImageLoadingListener animateFirstListener = new MyImageLoadingListener();

			public ImageSwitchAdapter(BaseActivity context, string[] thumbnailUrls, string[] urls)
			{
				this.options = new DisplayImageOptions.Builder()
					.CacheOnDisc(true)
					.ResetViewBeforeLoading(false)
					.Build();

				Context = context;
				ThumbnailUrls = thumbnailUrls;
				Urls = urls;
			}

			public override int Count
			{
				// Indexes into ThumbnailUrls use the same positions, so that array must be at
				// least as long as Urls.
				get { return this.Urls.Length; }
			}

			public BaseActivity Context { get; private set; }
			
			public string[] ThumbnailUrls { get; private set; }
			
			public string[] Urls { get; private set; }

			public override bool IsViewFromObject(View view, Java.Lang.Object @object)
			{
				// InstantiateItem returns the ImageView itself as the page key, so identity is the
				// right test.
				return view == @object;
			}

			public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
			{
				var thumbUri = this.ThumbnailUrls[position];
				var uri = this.Urls[position];

				var imageView = new ImageView(this.Context);
				ImageLoader.Instance.DisplayImage(thumbUri, imageView, options, animateFirstListener);
				imageView.Click += ImageViewClick;
				container.AddView(imageView);
				ImageLoader.Instance.DisplayImage(uri, imageView, options);

				return imageView;
			}

			private void ImageViewClick(object sender, System.EventArgs e)
			{
				this.Context.Finish();
			}
			
			public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
			{
				container.RemoveView(@object as View);
			}
		}

		/// <summary>
		/// Empty override, so the base class's finishing behavior is not used on this screen.
		/// </summary>
		public override void FinishAnimation()
		{
		}
	}
}
