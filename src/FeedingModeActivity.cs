/*
 * Shows a single-choice list of three feeding modes with ids 1 to 3 and preselects the one whose
 * id came in the "Id" extra. Tapping a row checks only that row, returns it as JSON in the "Mode"
 * extra with Result.Ok, and closes the screen.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity]
    public class FeedingModeActivity : FrameActivity
    {
        ListView listview;

        private CheckBoxAdapter<FeedingModeModel> adapter;

        private int id;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.feeding_mode);
            Caption = "选择供餐方式";

            listview = FindViewById<ListView>(Resource.Id.ListView);
            listview.ItemClick += ItemClick;

            adapter = new CheckBoxAdapter<FeedingModeModel> { Context = this, DataSource = new List<FeedingModeModel> {
                    new FeedingModeModel { Id = 1, Caption = "企业配餐"},
                    new FeedingModeModel { Id = 2, Caption = "自建食堂"},
                    new FeedingModeModel { Id = 3, Caption = "成品采购"},
                } };

            // The default is 0, which matches no mode, so nothing is preselected.
            id = Intent.GetIntExtra("Id", 0);

            var item = adapter.DataSource.FirstOrDefault(m => m.Id == id);

            if (item != null)
            {
                item.Checked = true;
            }

            listview.Adapter = adapter;
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            foreach (var m in adapter.DataSource)
            {
                m.Checked = false;
            }

            // Positions line up with the fixed list, so row 0 returns the mode with Id 1.
            var model = adapter.DataSource[e.Position];

            model.Checked = true;

            adapter.NotifyDataSetChanged();

            var intent = new Intent();
            intent.PutExtra("Mode", JsonConvert.SerializeObject(model));
            SetResult(Result.Ok, intent);
            Finish();
            FinishAnimation();
        }
    }
}
