// Stand-in for Android.Views.IWindowManager, Display and SoftInput (Mono.Android): the phone's screen, a phone setting.
using System;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateVisible = 4, AdjustResize = 16, AdjustPan = 32 }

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
