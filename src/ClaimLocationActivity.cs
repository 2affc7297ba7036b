/*
 * Shows a paged, pull-to-refresh list of locations for the location type and code passed in the
 * intent, and lets the user drill into it. Refresh, LoadMore and the initial load all share one
 * request object and one completion handler, RefreshCompleted. That handler either creates the
 * adapter or appends to it. Tapping a row that is not a claim reopens this activity one level
 * down. Tapping a claim fetches its details and opens FeedingReportActivity to view them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;

using Newtonsoft.Json;

namespace Canteen.Droid {
    [Activity]
    public class ClaimLocationActivity : FrameActivity {
        SwipeRefreshLayout refresher;
        MyListView listview;
        MyAdapter adapter;

        FeedingService feedingService = new FeedingService();
        /// <summary>
        /// Built once in OnCreate. After that, only PageNum changes between calls.
        /// </summary>
        GetClaimReportInfo.Request request;
        string parentLocationType;
        string parentLocationCode;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.ListViewRefresh);
            Caption = "统计报告";

            //从上级页面取值
            this.parentLocationType = this.Intent.GetStringExtra("LocationType");
            // GetStringExtra returns null for a missing extra, and that null is passed into the
            // request unchanged.
            this.parentLocationCode = this.Intent.GetStringExtra("LocationCode");

            refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.MainRefresher);
            refresher.SetColorSchemeResources(
                Android.Resource.Color.HoloBlueBright,
                Android.Resource.Color.HoloGreenDark,
                Android.Resource.Color.HoloOrangeLight,
                Android.Resource.Color.HoloRedLight
            );
            refresher.Refresh += Refresh;

            listview = FindViewById<MyListView>(Resource.Id.MainListView);
            listview.ItemClick += ItemClick;
            listview.LoadMore += LoadMore;

            // Each page asks for 10 rows, starting from page 1.
            this.request = new GetClaimReportInfo.Request {
                LocationType = this.parentLocationType,
                LocationCode = this.parentLocationCode,
                PageSize = 10,
                PageNum = 1
            };

            // On this first call the adapter is still null, so Refresh only resets the page and
            // starts the fetch.
            Refresh(null, EventArgs.Empty);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
            var model = adapter[e.Position];
            // A LocationType of "Claim" marks a leaf row. Any other type opens a new instance of
            // this activity for that location.
            if (!model.LocationType.Equals("Claim")) {
                var intent = new Intent(this, typeof(ClaimLocationActivity));
                intent.PutExtra("LocationType", model.LocationType);
                intent.PutExtra("LocationCode", model.LocationCode);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.SlideInLeft, Resource.Animation.SlideRight);
                // The current screen is finished, so drilling down replaces it rather than
                // stacking another copy on the back stack.
                Finish();
                return;
            }

            Loading.Show();
            // For claim rows, LocationCode is read as the numeric claim id. Convert.ToInt32 throws
            // on non-numeric text.
            feedingService.GetClaim(new GetClaimInfo.Request { ClaimId = Convert.ToInt32(model.LocationCode) }, GetClaimComplete);
        }

        /// <summary>
        /// The checks run in order: exception, then result code, then empty data. Only the first
        /// claim in Data is shown.
        /// </summary>
        private void GetClaimComplete(Exception e, GetClaimInfo.Response response) {
            Loading.Hide();
            if (e != null) {
                ShowToast(e.Message);
                return;
            }

            if (response.Result.ResultNum != (int)EnumResult.Success) {
                ShowToast(response.Result.ResultDesc);
                return;
            }

            if (response.Data == null || response.Data.Count <= 0) {
                ShowToast("暂无数据");
                return;
            }

            var intent = new Intent(this, typeof(FeedingReportActivity));
            // The claim is passed as JSON under "Model", with "View" as the action type.
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data.First()));
            intent.PutExtra("ActionType", "View");
            // Request code 2 is used, but OnActivityResult only calls the base, so the result is
            // not acted on.
            StartActivityForResult(intent, 2);
            OverridePendingTransition(Resource.Animation.SlideInLeft, Resource.Animation.SlideRight);
        }

        private void Refresh(object sender, EventArgs e) {
            // The existing rows are cleared in place so the adapter keeps its list. Page 1 is then
            // appended to that same list by RefreshCompleted.
            if (adapter != null && adapter.DataSource != null) {
                adapter.DataSource.Clear();
                adapter.NotifyDataSetChanged();
            }
            request.PageNum = 1;
            Loading.Show();
            feedingService.GetClaimReport(request, RefreshCompleted);
        }

        private void LoadMore() {
            // PageNum is advanced before the call; RefreshCompleted rolls it back on failure, and
            // an empty page keeps it.
            request.PageNum += 1;
            Loading.Show();
            feedingService.GetClaimReport(request, RefreshCompleted);
        }

        private void RefreshCompleted(Exception e, GetClaimReportInfo.Response response) {
            // The spinner is stopped whichever path started the request, since all three share
            // this handler.
            if (refresher.Refreshing) {
                refresher.Refreshing = false;
            }

            Loading.Hide();
            if (e != null) {
                // The page is rolled back so the next LoadMore asks for the same page again. For
                // example, if page 3 fails, PageNum returns to 2 and the next LoadMore requests 3.
                if (request.PageNum > 1) request.PageNum--;
                ShowToast(e.Message);
                return;
            }

            if (response.Result.ResultNum != (int)EnumResult.Success) {
                if (request.PageNum > 1) request.PageNum--;
                ShowToast(response.Result.ResultDesc);
                return;
            }

            if (response.Locations == null || response.Locations.Count <= 0) {
                // An empty page after the first only reports that there is no more data. On page 1
                // it reports that there is no data at all. The list is left untouched in both
                // cases.
                if (request.PageNum > 1) {
                    ShowToast("没有更多的数据");
                    return;
                }
                ShowToast("暂无数据");
                return;
            }

            if (adapter == null) {
                // The first successful load binds the adapter to the response's own list, and
                // later pages are appended to that list.
                listview.Adapter = adapter = new MyAdapter { Context = this, DataSource = response.Locations };
            } else {
                adapter.DataSource.AddRange(response.Locations);
                adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Shows each LocationInfo by its LocationName. The item id is the position.
        /// </summary>
        private class MyAdapter : BaseAdapter<LocationInfo> {
            public List<LocationInfo> DataSource { get; set; }
            public Activity Context { get; set; }

            public override LocationInfo this[int position] {
                get { return DataSource[position]; }
            }

            public override int Count {
                get { return DataSource.Count; }
            }

            public override long GetItemId(int position) {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent) {
                ViewHolder viewholder;
                if (convertView == null) {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.LocationListItem, parent, false);
                    viewholder = new ViewHolder();
                    viewholder.Caption = convertView.FindViewById<TextView>(Resource.Id.ListItemCaption);
                    convertView.Tag = viewholder;
                } else {
                    viewholder = convertView.Tag as ViewHolder;
                }

                var model = DataSource[position];
                viewholder.Caption.Text = model.LocationName;
                return convertView;
            }

            private class ViewHolder : Java.Lang.Object {
                public TextView Caption { get; set; }
            }
        }
    }
}
