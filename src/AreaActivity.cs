/*
 * Lets the user pick one area from one level of a nested area tree held in ParameterManager.Areas,
 * and hands the pick back to the caller. The Level extra chooses the list: 1 shows the top level,
 * 2 the children of the Area1 node, and 3 the children of Area2 inside Area1. The code passed for
 * that level is marked as the current choice. A tap clears all marks, marks the tapped item,
 * returns it as JSON under "Model" with Result.Ok and closes the screen; OnDestroy clears the
 * marks again.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity()]
    public class AreaActivity : FrameActivity
    {
        /// <summary>
        /// Binds a list of AreaModel to rows; Context must be set before the first GetView, because
        /// rows are inflated through its LayoutInflater.
        /// </summary>
        public class MyAdapter : BaseAdapter<AreaModel>
        {
            /// <summary>
            /// Derives from Java.Lang.Object so it can be stored in a view's Tag and found again on
            /// a recycled row.
            /// </summary>
            private class ViewHolder : Java.Lang.Object
            {
                public TextView Caption
                {
                    get;
                    set;
                }

                public View Checked
                {
                    get;
                    set;
                }
            }

            public List<AreaModel> DataSource 
            { 
                get; 
                set; 
            }

            public Activity Context
            {
                get;
                set;
            }

            public override AreaModel this[int position]
            {
                get { return DataSource[position]; }
            }

            public override int Count
            {
                get { return DataSource.Count; }
            }

            /// <summary>
            /// The id is simply the position, so it stays stable only while the list order does.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder viewHolder;
                if (convertView == null)
                {
                    convertView = this.Context.LayoutInflater.Inflate(Resource.Layout.AreaItem, parent, false);
                    viewHolder = new ViewHolder();
                    viewHolder.Caption = convertView.FindViewById<TextView>(Resource.Id.Caption);
                    viewHolder.Checked = convertView.FindViewById<View>(Resource.Id.Checked);
                    convertView.Tag = viewHolder;
                }
                else
                {
                    // A recycled row already carries its holder, so no FindViewById runs when it
                    // is bound again.
                    viewHolder = (ViewHolder)convertView.Tag;
                }
                AreaModel item = this.DataSource[position];
                viewHolder.Caption.Text = item.ParamName;
                // Selected on the mark view follows Checked, so the row's layout can show the mark
                // through a selected state.
                viewHolder.Checked.Selected = item.Checked;
                return convertView;
            }
        }

        private ListView listview;
        private MyAdapter adapter;
        private static Action<AreaModel> af;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Must follow base.OnCreate, which builds the frame that SetContent fills and finds
            // the title view that Caption writes to.
            this.SetContent(Resource.Layout.AreaActivity);
            this.Caption = this.Intent.GetStringExtra("Caption");
            this.listview = FindViewById<ListView>(Resource.Id.Area);
            this.listview.ItemClick += this.ItemClick;
            // A missing or unknown Level falls to default: no adapter is set, the list stays empty
            // and adapter stays null, which OnDestroy checks for.
            int level = this.Intent.GetIntExtra("Level", 0);
            string area1 = this.Intent.GetStringExtra("Area1");
            string area2 = this.Intent.GetStringExtra("Area2");
            string area3 = this.Intent.GetStringExtra("Area3");
            switch (level)
            {
                case 1:                    
                    List<AreaModel> items = ParameterManager.Areas;
                    // Example: Level 1 with Area1 equal to a top node's ParamCode marks that node;
                    // a code that matches nothing marks no row.
                    AreaModel model = items.FirstOrDefault(m => m.ParamCode == area1);
                    if (model != null)
                    {
                        model.Checked = true;
                    }
                    // The adapter is also kept in a field because ItemClick and OnDestroy work on
                    // its DataSource.
                    this.listview.Adapter = this.adapter = new MyAdapter
                    {
                        Context = this,
                        DataSource = items
                    };
                    break;
                case 2:                    
                    items = ParameterManager.Areas.FirstOrDefault(m => m.ParamCode == area1).Items;
                    model = items.FirstOrDefault(m => m.ParamCode == area2);
                    if (model != null)
                    {
                        model.Checked = true;
                    }
                    this.listview.Adapter = this.adapter = new MyAdapter
                    {
                        Context = this,
                        DataSource = items
                    };
                    break;
                case 3:                    
                    // Two lookups by code descend from the Area1 node to its Area2 child, whose
                    // Items become the list.
                    items = ParameterManager.Areas.FirstOrDefault(m => m.ParamCode == area1)
                                                            .Items.FirstOrDefault(m => m.ParamCode == area2)
                                                            .Items;
                    model = items.FirstOrDefault(m => m.ParamCode == area3);
                    if (model != null)
                    {
                        model.Checked = true;
                    }
                    this.listview.Adapter = this.adapter = new MyAdapter
                    {
                        Context = this,
                        DataSource = items
                    };
                    break;
                default:
                    break;
            }
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Clearing every item first keeps at most one item marked.
            foreach (AreaModel item in this.adapter.DataSource)
            {
                item.Checked = false;
            }
            AreaModel current = this.adapter.DataSource[e.Position];
            current.Checked = true;
            this.adapter.NotifyDataSetChanged();
            Intent intent = new Intent();
            // Checked is left out by JsonIgnore, while Items and the other properties go into the
            // JSON.
            intent.PutExtra("Model", JsonConvert.SerializeObject(current));
            this.SetResult(Result.Ok, intent);
            Finish();
            this.FinishAnimation(); 
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (this.adapter != null)
            {
                // Resets Checked on every listed item, so a mark made here does not stay on these
                // objects after the screen closes.
                this.adapter.DataSource.ForEach(m => { m.Checked = false; });
            }
        }
    }
}
