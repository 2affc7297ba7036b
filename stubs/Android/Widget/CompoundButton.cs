// Stand-in for Android.Widget.CompoundButton, RadioButton and RadioGroup (Mono.Android): checked state and its events.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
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
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>A tap checks a radio button but never unchecks it.</summary>
        public override void Toggle() { if (!Checked) base.Toggle(); }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        int checkedId = -1;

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

        /// <summary>
        /// An id that names no radio button changes nothing here, while Android still stores that
        /// id as checked and raises CheckedChange.
        /// </summary>
        public void Check(int id)
        {
            if (id != -1 && id == checkedId) return;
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
            checkedId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; private set; }
        }
    }
}
