// Stand-in for Android.Widget.CompoundButton, CheckBox, RadioButton and RadioGroup (Mono.Android): checked state and its events.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                if (value) (Parent as RadioGroup)?.ChildChecked(this);
            }
        }

        public virtual void Toggle() { Checked = !Checked; }

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        /// <summary>Host hook: the phone checks this button, as a tap on it does.</summary>
        internal void HostCheck() { if (!Checked) PerformClick(); }

        internal override string HostState() => (base.HostState() + (Checked ? " checked" : "")).Trim();

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>A tap checks a radio button but never unchecks it.</summary>
        public override void Toggle() { if (!Checked) base.Toggle(); }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (child is RadioButton radio && radio.Checked) ChildChecked(radio);
        }

        internal void ChildChecked(CompoundButton button)
        {
            foreach (var child in Children)
                if (child != button && child is RadioButton other) other.Checked = false;
            SetCheckedId(button.Id);
        }

        public void Check(int id)
        {
            if (id != -1 && id == CheckedRadioButtonId) return;
            if (id == -1) ClearCheck();
            else if (FindViewById(id) is RadioButton radio) radio.Checked = true;
        }

        public void ClearCheck()
        {
            foreach (var child in Children)
                if (child is RadioButton radio) radio.Checked = false;
            SetCheckedId(-1);
        }

        void SetCheckedId(int id)
        {
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; private set; }
        }
    }
}
