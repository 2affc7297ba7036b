// Stand-in for Android.Widget.TextView, EditText and Button (Mono.Android): text that raises TextChanged.
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                string old = text;
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
            }
        }

        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        internal Color TextColor { get; private set; }
        internal int Height { get; private set; }

        public void SetTextColor(Color color) { TextColor = color; }
        /// <summary>
        /// Only records the pixels; Android's setHeight fixes the view's minimum and maximum
        /// height.
        /// </summary>
        public void SetHeight(int pixels) { Height = pixels; }

        internal override string HostState()
        {
            if (text == "" && !string.IsNullOrEmpty(Hint)) return Quote(text) + " hint " + Quote(Hint);
            return text == "" && Id == 0 ? "" : Quote(text);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
