// Stand-in for Com.Nostra13.Universalimageloader.Core.DisplayImageOptions and its Builder (Universal Image Loader binding).
namespace Com.Nostra13.Universalimageloader.Core
{
    public class DisplayImageOptions : Java.Lang.Object
    {
        DisplayImageOptions(Builder b) { CacheOnDisc = b.cacheOnDisc; ResetViewBeforeLoading = b.resetViewBeforeLoading; }

        /// <summary>Kept as given; the stand-in keeps no disc cache and downloads each time.</summary>
        internal bool CacheOnDisc { get; private set; }
        internal bool ResetViewBeforeLoading { get; private set; }

        public class Builder : Java.Lang.Object
        {
            internal bool cacheOnDisc, resetViewBeforeLoading;

            public Builder CacheOnDisc(bool cacheOnDisc) { this.cacheOnDisc = cacheOnDisc; return this; }
            public Builder ResetViewBeforeLoading(bool resetViewBeforeLoading) { this.resetViewBeforeLoading = resetViewBeforeLoading; return this; }
            public DisplayImageOptions Build() => new DisplayImageOptions(this);
        }
    }
}
