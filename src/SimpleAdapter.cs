/*
 * Adapter for caption and value rows from a list of SimpleModel. It reuses the location row
 * layout, which has both a caption and a value text view, and holds them in a tagged holder.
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
    public class SimpleAdapter : BaseAdapter<SimpleModel> {
        /// <summary>
        /// Typed as IList, so any list implementation can be supplied. It must be set, along with
        /// Context, before rows are requested.
        /// </summary>
        public IList<SimpleModel> DataSource { get; set; }
        public Activity Context { get; set; }

        public override SimpleModel this[int position] {
            get { return DataSource[position]; }
        }

        public override int Count {
            get { return DataSource.Count; }
        }

        public override long GetItemId(int position) {
            // Unlike the other adapters, which use the position, the id comes from the model. Rows
            // created without an Id all share the default value.
            return DataSource[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            ViewHolder viewholder;
            if (convertView == null) {
                convertView = Context.LayoutInflater.Inflate(Resource.Layout.LocationListItem, parent, false);
                viewholder = new ViewHolder();
                viewholder.txtCaption = convertView.FindViewById<TextView>(Resource.Id.ListItemCaption);
                // The value TextView is looked up once per inflated row and reused when the row is
                // recycled.
                viewholder.txtValue = convertView.FindViewById<TextView>(Resource.Id.ListItemValue);
                convertView.Tag = viewholder;
            } else {
                viewholder = convertView.Tag as ViewHolder;
            }

            var model = DataSource[position];
            viewholder.txtCaption.Text = model.Caption;
            // Rows with no Value still bind, and only the caption carries content.
            viewholder.txtValue.Text = model.Value;
            return convertView;
        }

        private class ViewHolder : Java.Lang.Object {
            public TextView txtCaption { get; set; }
            public TextView txtValue { get; set; }
        }
    }
}
