/*
 * Shows a fixed single-choice list of three meal types and returns the tapped one to the caller as
 * JSON. The caller's integer "Id" extra preselects the entry with that id.
 */
namespace Canteen.Droid
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Activity]
    public class FeedingTypeActivity : FrameActivity
    {
        private ListView listview;

        private CheckBoxAdapter<FeedingTypeModel> adapter;

        private int id;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.FeedingType);

            this.Caption = "选择供餐类型";

            this.listview = this.FindViewById<ListView>(Resource.Id.listview);
            this.listview.ItemClick += ItemClick;

            this.adapter = new CheckBoxAdapter<FeedingTypeModel>()
            {
                Context = this,
                DataSource = new List<FeedingTypeModel>()
                {
                    new FeedingTypeModel() { Id = 1, Caption = "早餐" },
                    new FeedingTypeModel() { Id = 2, Caption = "午餐" },
                    new FeedingTypeModel() { Id = 3, Caption = "晚餐" },
                }
            };

            // A missing extra gives 0, which matches none of ids 1 to 3, so nothing starts
            // checked.
            this.id = Intent.GetIntExtra("Id", 0);
            var type = this.adapter.DataSource.FirstOrDefault(m => m.Id == id);
            if (type != null)
            {
                type.Checked = true;
            }

            this.listview.Adapter = this.adapter;
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // All entries are cleared first so only the tapped one stays checked.
            foreach (var item in this.adapter.DataSource)
            {
                item.Checked = false;
            }

            var current = this.adapter.DataSource[e.Position];
            current.Checked = true;
            this.adapter.NotifyDataSetChanged();

            Intent intent = new Intent();
            // The whole model, id and caption included, is returned as JSON under "Type".
            intent.PutExtra("Type", JsonConvert.SerializeObject(current));
            SetResult(Result.Ok, intent);
            this.Finish();
            this.FinishAnimation();
        }
    }
}
