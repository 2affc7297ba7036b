/*
 * Builds the "me" tab as a list of management rows. A tapped row starts the activity at the same
 * position in Screens, so the caption array and Screens must keep the same length and order.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Widget;

namespace Canteen.Droid
{
    /// <summary>
    /// The management screens, one row each, in the order of Screens.
    /// </summary>
    public class MeFragment : FrameFragment
    {
        private static readonly Type[] Screens = { typeof(FeedingActivity), typeof(CalendarActivity), typeof(ClaimLocationActivity), typeof(CookbookActivity), typeof(MaterialActivity), typeof(SettingActivity) };

        protected override void InitializeComponent()
        {
            SetContent(Resource.Layout.ListView);
            Caption = "我的";
            var listview = FindViewById<ListView>(Resource.Id.MainListView);
            listview.Adapter = new SimpleAdapter
            {
                Context = Activity,
                DataSource = new[] { "上报管理", "数据报告", "统计报告", "菜谱管理", "原料管理", "设置" }.Select(m => new SimpleModel { Caption = m }).ToList()
            };
            listview.ItemClick += (sender, e) => StartActivity(new Intent(Activity, Screens[e.Position]));
        }

        protected override void OnAttachToMain(MainActivity activity)
        {

        }
    }
}
