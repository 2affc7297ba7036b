// Stand-in for Android.App.Dialog, AlertDialog (+Builder) and DatePickerDialog (Mono.Android): windows shown over the activity.
using System;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Dialog : Java.Lang.Object
    {
        bool created;
        View content;

        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// The theme is ignored in this stub; Android styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int theme) : this(context) { }

        public Context Context { get; }
        public bool IsShowing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void SetContentView(int layoutResID) => content = LayoutInflater.From(Context).Inflate(layoutResID, null, false);
        /// <summary>
        /// Has no effect in this stub; on Android, a touch outside the dialog then cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }

        public void Show()
        {
            if (!created) { created = true; OnCreate(null); }
            if (IsShowing) return;
            IsShowing = true;
            Host.Device.Dialogs.Add(this);
        }

        public void Hide() { IsShowing = false; Host.Device.Dialogs.Remove(this); }
        public void Dismiss() => Hide();

        internal View HostContent => content;
        internal virtual void HostPrint(StringBuilder sb)
        {
            sb.AppendLine("dialog " + GetType().Name);
            content?.HostPrint(sb, "  ");
        }
        internal virtual bool HostButton(bool positive) => false;
    }

    public class AlertDialog : Dialog
    {
        internal string Title, Message, PositiveText, NegativeText;
        internal EventHandler<DialogClickEventArgs> Positive, Negative;

        protected AlertDialog(Context context) : base(context) { }

        internal override void HostPrint(StringBuilder sb)
        {
            sb.AppendLine("dialog " + Title);
            if (Message != null) sb.AppendLine("  " + Message.Replace("\n", "\n  "));
            HostContent?.HostPrint(sb, "  ");
            if (PositiveText != null) sb.AppendLine("  [positive] " + PositiveText);
            if (NegativeText != null) sb.AppendLine("  [negative] " + NegativeText);
        }

        internal override bool HostButton(bool positive)
        {
            var handler = positive ? Positive : Negative;
            if ((positive ? PositiveText : NegativeText) == null) return false;
            handler?.Invoke(this, new DialogClickEventArgs(positive ? -1 : -2));
            Dismiss();
            return true;
        }

        public class Builder
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.PositiveText = text; dialog.Positive = handler; return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.NegativeText = text; dialog.Negative = handler; return this; }
            /// <summary>
            /// Returns the same dialog on every call here, whereas Android's Builder makes a new
            /// dialog each time.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        DateTime date;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            Title = "date";
            PositiveText = "set";
            NegativeText = "cancel";
            Positive = (s, e) => callBack?.Invoke(this, new DateSetEventArgs(date));
        }

        internal override void HostPrint(StringBuilder sb)
        {
            Message = date.ToString("yyyy-MM-dd");
            base.HostPrint(sb);
        }

        internal void HostDate(DateTime value)
        {
            date = value.Date;
            HostButton(true);
        }

        public class DateSetEventArgs : EventArgs
        {
            internal DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
            public int Year => Date.Year;
            public int MonthOfYear => Date.Month - 1;
            public int DayOfMonth => Date.Day;
        }
    }
}
