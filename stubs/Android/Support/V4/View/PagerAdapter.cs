// Stand-in for Android.Support.V4.View.PagerAdapter (support library): the pages a ViewPager shows.
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        /// <summary>
        /// Abstract here; virtual in the support library, throwing unless overridden.
        /// </summary>
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);
        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);
    }
}
