// Stand-in for Android.Views.IWindowManager, Display and SoftInput (Mono.Android): the phone's screen, a phone setting.
using System;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum SoftInput { StateHidden = 2, AdjustResize = 16 }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public void GetSize(Point outSize) { outSize.X = Host.Device.Width; outSize.Y = Host.Device.Height; }
        public void GetMetrics(DisplayMetrics outMetrics) => Host.Device.Fill(outMetrics);
    }

    class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }
}
