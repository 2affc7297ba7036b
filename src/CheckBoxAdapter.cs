/*
 * Binds a list of IChecked items to rows that show each item's caption and check state. Row views
 * and their child lookups are reused through a tagged holder.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Canteen.Droid {
    /// <summary>
    /// T must supply Caption and Checked. DataSource and Context must be set before the list asks
    /// for rows, because Count and GetView read them directly.
    /// </summary>
    public class CheckBoxAdapter<T> : BaseAdapter<T> where T : IChecked {
        public List<T> DataSource { get; set; }
        public Activity Context { get; set; }

        public override T this[int position] {
            get { return DataSource[position]; }
        }

        public override int Count {
            get { return DataSource.Count; }
        }

        /// <summary>
        /// The row id is the position, so ids change when the list is reordered.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            ViewHolder viewholder;
            if (convertView == null) {
                convertView = Context.LayoutInflater.Inflate(Resource.Layout.CheckBoxListItem, parent, false);
                viewholder = new ViewHolder();
                viewholder.Caption = convertView.FindViewById<TextView>(Resource.Id.ListItemCaption);
                // The check indicator is a plain View, not a CheckBox, so the check state is shown
                // only through its Selected state.
                viewholder.Checked = convertView.FindViewById(Resource.Id.CheckBoxChecked);
                convertView.Tag = viewholder;
            } else {
                // A recycled row carries the holder set when it was first inflated, so no
                // FindViewById calls are repeated.
                viewholder = convertView.Tag as ViewHolder;
            }

            var model = DataSource[position];
            viewholder.Caption.Text = model.Caption;
            viewholder.Checked.Selected = model.Checked;
            return convertView;
        }

        private class ViewHolder : Java.Lang.Object {
            public TextView Caption { get; set; }
            public View Checked { get; set; }
        }
    }
}
