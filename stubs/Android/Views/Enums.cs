// Stand-in for the Android.Views enums that src uses (Mono.Android), with Android's values.
using System;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { Center = 17 }

    public enum FocusSearchDirection { Down = 130 }

    public enum MeasureSpecMode { AtMost = unchecked((int)0x80000000) }
}
