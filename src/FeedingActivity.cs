/*
 * Shows a paged, pull-to-refresh list of claim records and lets the user add, edit and delete
 * them. A single request object carries the page number: Refresh resets it to 1 and clears the
 * rows, LoadMore advances it, and both pass the answer to RefreshCompleted. RefreshCompleted
 * creates the adapter on the first non-empty page and appends to it after that. The add and edit
 * screens are opened for a result, and OnActivityResult inserts or replaces the returned row. A
 * delete flags its row with Removed, is confirmed through a reusable dialog, and drops the row
 * only after the service reports success.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using Newtonsoft.Json;
using Android.Support.V4.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Display;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Canteen.Droid
{
    [Activity]
    public class FeedingActivity : FrameActivity
    {
        /// <summary>
        /// Swipe container whose Refresh event reloads from page 1; RefreshCompleted turns its
        /// spinner off again.
        /// </summary>
        private SwipeRefreshLayout refresher;
        private MyListView listview;
        /// <summary>
        /// Null until the first non-empty page arrives or a new record comes back from the add
        /// screen; Refresh, RefreshCompleted and the add result check it for null before use.
        /// </summary>
        private MyAdapter adapter;

        /// <summary>
        /// Confirmation dialog, created on the first long click and shown again for later ones.
        /// </summary>
        private AlertDialog alert;

        private FeedingService feedingService = new FeedingService();

        /// <summary>
        /// Paging state shared by Refresh, LoadMore and RefreshCompleted; PageNum holds the page
        /// last asked for.
        /// </summary>
        private GetClaimInfo.Request request;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create your application here
            this.SetContent(Resource.Layout.Feeding);

            this.Caption = "上报管理";

            refresher = this.FindViewById<SwipeRefreshLayout>(Resource.Id.Refresher);
            refresher.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright,
                                   Android.Resource.Color.HoloGreenLight,
                                   Android.Resource.Color.HoloOrangeLight,
                                   Android.Resource.Color.HoloRedLight);
            refresher.Refresh += Refresh;

            listview = this.FindViewById<MyListView>(Resource.Id.FeedingReadyListView);
            listview.ItemClick += this.ItemClick;
            listview.ItemLongClick += ItemLongClick;
            listview.LoadMore += LoadMore;

            // Both the report screen and the blank screen are opened with request code 1, which
            // OnActivityResult treats as a new record to put at the top of the list.
            FindViewById(Resource.Id.btnAdd).Click += delegate
            {
                StartActivityForResult(new Intent(this, typeof(FeedingReportActivity)), 1);
                this.OverridePendingTransition(Resource.Animation.in_from_right, Resource.Animation.out_to_left);
            };

            FindViewById(Resource.Id.btnBlank).Click += delegate
            {
                StartActivityForResult(new Intent(this, typeof(FeedingBlankActivity)), 1);
                this.OverridePendingTransition(Resource.Animation.in_from_right, Resource.Animation.out_to_left);
            };

            // Must exist before the Refresh call below, because Refresh writes PageNum and passes
            // this object to the service.
            request = new GetClaimInfo.Request()
            {
                PageSize = 10,
                PageNum = 1
            };

            // Loads the first page as soon as the screen is built; sender is null because no
            // control started the load.
            this.Refresh(null, EventArgs.Empty);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any result other than Ok, such as backing out of the child screen, leaves the list
            // unchanged.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case 1:
                        // The child screen returns the saved record as JSON in the Model extra.
                        var model = JsonConvert.DeserializeObject<ClaimInfo>(data.GetStringExtra("Model"));
                        if (this.adapter == null)
                        {
                            // A record added before any page has loaded gets an adapter over a new
                            // empty list, and a later RefreshCompleted appends to that same list.
                            this.listview.Adapter = this.adapter = new MyAdapter() { Context = this, DataSource = new List<ClaimInfo>() };
                        }
                        // The new record goes first, at position 0.
                        this.adapter.DataSource.Insert(0, model);
                        this.adapter.NotifyDataSetChanged();
                        break;
                    case 2:
                        // The edited row is found by ClaimId rather than by position. A result
                        // with no Id extra reads as 0, which matches a row whose ClaimId is still
                        // 0. If no row matches, the list is left as it is but still redrawn.
                        var id = data.GetIntExtra("Id", 0);
                        var model1 = JsonConvert.DeserializeObject<ClaimInfo>(data.GetStringExtra("Model"));
                        int index = this.adapter.DataSource.FindIndex(m => m.ClaimId == id);
                        if (index >= 0)
                        {
                            // Removing and then inserting at the same index replaces the row in
                            // place, so its position is kept.
                            this.adapter.DataSource.RemoveAt(index);
                            this.adapter.DataSource.Insert(index, model1);
                        }
                        this.adapter.NotifyDataSetChanged();
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the edit screen by the same rule GetView uses for its blank rows: zero people with
        /// a non-empty memo opens the blank-report screen, anything else opens the normal report
        /// screen. The record goes as JSON together with its Id, under request code 2.
        /// </summary>
        void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var model = adapter[e.Position];
            Type openPage;
            if (model.PeopleQty == 0 && !string.IsNullOrEmpty(model.ClaimMemo))
            {
                openPage = typeof(FeedingBlankActivity);
            }
            else
            {
                openPage = typeof(FeedingReportActivity);
            }

            var intent = new Intent(this, openPage);
            intent.PutExtra("Model", JsonConvert.SerializeObject(model));
            intent.PutExtra("Id", model.ClaimId);
            this.StartActivityForResult(intent, 2);
            this.OverridePendingTransition(Resource.Animation.in_from_right, Resource.Animation.out_to_left);
        }

        void ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var model = adapter[e.Position];
            // Rows with Status 2, which GetView draws in green, cannot be deleted, so the long
            // click does nothing for them.
            if (model.Status == 2)
            {
                return;
            }

            // The pending deletion is marked with the Removed flag instead of being stored as a
            // position. RemovedClick and RemoveCompleted later find the first flagged item.
            // Marks left by an earlier dialog are cleared first, so no stale mark is left behind.
            adapter.DataSource.ForEach(m => m.Removed = false);
            model.Removed = true;

            // The dialog is built once and reused. Its cancel handler clears the flag on every
            // item.
            if (this.alert == null)
            {
                // The delete action is wired to the negative button, and the action that clears
                // the marks is wired to the positive button.
                this.alert = new AlertDialog.Builder(this)
                         .SetTitle("提示")
                         .SetMessage("确定删除吗？")
                         .SetNegativeButton("确定", RemovedClick)
                         .SetPositiveButton("取消", (s, ev) =>
                         {
                             adapter.DataSource.ForEach(m => m.Removed = false);
                         }).Create();
            }

            this.alert.Show();
        }

        /// <summary>
        /// Runs when the delete button is pressed and finds the row through its Removed flag. If no
        /// row is flagged, no request is sent.
        /// </summary>
        void RemovedClick(object sender, DialogClickEventArgs e)
        {
            var model = adapter.DataSource.FirstOrDefault(m => m.Removed);
            if (model == null)
            {
                return;
            }

            // The loading indicator stays up until RemoveCompleted hides it.
            this.Loading.Show();

            // The service receives both the id and the guid of the claim. The lambda captures the
            // model, so the answer is matched to that exact item.
            feedingService.DelClaim(
                new DelClaimInfo.Request()
                {
                    ClaimId = model.ClaimId,
                    ClaimGuid = model.ClaimGuid,
                }, (ex, response) => RemoveCompleted(model, ex, response));
        }

        void RemoveCompleted(ClaimInfo model, Exception e, DelClaimInfo.Response response)
        {
            // Hidden before the result is checked, so it goes away on failure as well as on
            // success.
            this.Loading.Hide();

            // The item the delete was sent for comes with the answer. On failure its flag is
            // cleared so a later delete does not pick it up.
            if (e != null)
            {
                model.Removed = false;
                this.ShowToast(e.Message);
                return;
            }
            else if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                model.Removed = false;
                this.ShowToast(response.Result.ResultDesc);
                return;
            }

            // The list position is found at the time of completion, because the index may have
            // shifted, or a refresh replaced the rows, while the request was in flight.
            var index = adapter.DataSource.FindIndex(m => m.ClaimId == model.ClaimId);
            // A row that is no longer in the list leaves the list unchanged.
            if (index >= 0)
                adapter.RemoveView(index);
        }

        /// <summary>
        /// Clears the visible rows at once, then asks the service for page 1. The new rows arrive
        /// in RefreshCompleted, which appends them to the now empty list.
        /// </summary>
        void Refresh(object sender, EventArgs e)
        {
            if (adapter != null && adapter.DataSource != null)
            {
                adapter.DataSource.Clear();
                adapter.NotifyDataSetChanged();
            }
            // Resets paging, so that after LoadMore has reached page 4 a pull-to-refresh asks for
            // page 1 again.
            request.PageNum = 1;

            this.Loading.Show();
            this.feedingService.GetClaim(request, RefreshCompleted);
        }

        void LoadMore()
        {
            // The page number is advanced before the fetch. RefreshCompleted rolls it back if the
            // call fails, and keeps it if the page comes back empty.
            request.PageNum++;
            this.Loading.Show();
            this.feedingService.GetClaim(request, RefreshCompleted);
        }

        void RefreshCompleted(Exception e, GetClaimInfo.Response response)
        {
            // Turns off the swipe spinner in case a pull gesture started this load.
            if (refresher.Refreshing)
            {
                refresher.Refreshing = false;
            }

            this.Loading.Hide();

            // Trace: LoadMore moved PageNum from 3 to 4 and the call failed, so it goes back to 3
            // and the next LoadMore asks for 4 again. At page 1 there is nothing to roll back.
            if (e != null)
            {
                if (request.PageNum > 1) request.PageNum--;
                this.ShowToast(e.Message);
                return;
            }
            else if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                if (request.PageNum > 1) request.PageNum--;
                this.ShowToast(response.Result.ResultDesc);
                return;
            }
            else if (response.Data == null || response.Data.Count <= 0)
            {
                if (request.PageNum > 1)
                {
                    this.ShowToast("没有更多的数据");
                    return;
                }

                this.ShowToast("暂无数据");
                return;
            }

            if (adapter == null)
            {
                // The adapter takes the response list itself as its DataSource, so later appends,
                // inserts and removals all change that list.
                this.listview.Adapter = adapter = new MyAdapter() { Context = this, DataSource = response.Data };
            }
            else
            {
                // Any later page, or a refresh after the list was cleared, is added at the end.
                adapter.DataSource.AddRange(response.Data);
                adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Binds ClaimInfo rows to the list and holds an Activity to inflate item views. Rows are
        /// read straight from DataSource, so callers change that list and then call
        /// NotifyDataSetChanged.
        /// </summary>
        private class MyAdapter : BaseAdapter<ClaimInfo>
        {
            public Activity Context { get; set; }
            public List<ClaimInfo> DataSource { get; set; }

            public override ClaimInfo this[int position]
            {
                get { return DataSource[position]; }
            }

            public override int Count
            {
                get { return DataSource.Count; }
            }

            /// <summary>
            /// The id is just the position, so it shifts whenever a row is inserted or removed
            /// above it.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Keeps the looked-up child views on the row view's Tag, so a recycled row skips
            /// FindViewById. It derives from Java.Lang.Object so that it can be stored in the Java
            /// Tag.
            /// </summary>
            class ViewHolder : Java.Lang.Object
            {
                public TextView txtFoodType;
                public TextView txtFoodMethod;
                public TextView txtPeopleQty;
                public TextView txtAuditName;
                public TextView txtAuditMemo;
                public TextView txtDate;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                // A null convertView means no recycled row is available, so a new one is inflated
                // and its holder built; otherwise the holder stored earlier is reused.
                if (convertView == null)
                {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.FeedingListItem, parent, false);

                    holder = new ViewHolder();
                    holder.txtFoodType = convertView.FindViewById<TextView>(Resource.Id.txtFoodType);
                    holder.txtFoodMethod = convertView.FindViewById<TextView>(Resource.Id.txtFoodMethod);
                    holder.txtPeopleQty = convertView.FindViewById<TextView>(Resource.Id.txtPeopleQty);
                    holder.txtDate = convertView.FindViewById<TextView>(Resource.Id.txtDate);
                    holder.txtAuditName = convertView.FindViewById<TextView>(Resource.Id.txtAuditName);
                    holder.txtAuditMemo = convertView.FindViewById<TextView>(Resource.Id.txtAuditMemo);

                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }

                var model = DataSource[position];

                // For a blank-report row the memo goes in the food type field, and the people and
                // status fields are emptied so that text from a recycled normal row does not stay
                // visible.
                if (model.PeopleQty == 0 && !string.IsNullOrEmpty(model.ClaimMemo))
                {
                    holder.txtFoodType.Text = "备注：" + model.ClaimMemo;
                    holder.txtFoodMethod.Text = "无供餐上报";
                    holder.txtPeopleQty.Text = "";
                    holder.txtAuditName.Text = "";

                    holder.txtDate.Text = model.ClaimDate.ToString("yyyy-MM-dd");
                    // The end date is appended only when it is set (not DateTime.MinValue) and
                    // differs from the start, so a one-day report shows a single date.
                    if (model.ClaimEndDate != DateTime.MinValue && model.ClaimDate != model.ClaimEndDate)
                    {
                        holder.txtDate.Text += " 至 " + model.ClaimEndDate.ToString("yyyy-MM-dd");
                    }
                }
                else
                {
                    holder.txtDate.Text = model.ClaimDate.ToString("yyyy-MM-dd");

                    holder.txtFoodType.Text = model.FoodTypeName;
                    holder.txtFoodMethod.Text = model.FoodMethodName;
                    holder.txtPeopleQty.Text = model.PeopleQty + "人";
                    holder.txtAuditName.Text = model.StatusDesc;
                }

                // The reply is hidden on every bind and shown only for Status 0, so a recycled row
                // does not keep a reply belonging to another record.
                holder.txtAuditMemo.Visibility = ViewStates.Gone;

                // Status 2 is shown in green, status 0 in red with the audit reply visible, and
                // any other status in dark gray.
                Color statusColor = Android.Graphics.Color.DarkGray;
                if (model.Status == 2)
                {
                    statusColor = Android.Graphics.Color.Green;
                }
                else if (model.Status == 0)
                {
                    statusColor = Color.Red;
                    holder.txtAuditMemo.Text = "审核回复：" + (model.AuditMemo ?? "");
                    holder.txtAuditMemo.Visibility = ViewStates.Visible;
                }

                holder.txtAuditName.SetTextColor(statusColor);

                return convertView;
            }

            /// <summary>
            /// Removes the row at a position and redraws. RemoveCompleted looks up that position by
            /// ClaimId just before calling this.
            /// </summary>
            public void RemoveView(int position)
            {
                this.DataSource.RemoveAt(position);
                this.NotifyDataSetChanged();
            }

            /// <summary>
            /// Binds ClaimImageInfo entries to image cells, using the same holder pattern as the
            /// outer adapter.
            /// </summary>
            private class GridViewAdapter : BaseAdapter<ClaimImageInfo>
            {
                public Activity Context { get; set; }
                public List<ClaimImageInfo> DataSource { get; set; }

                private global::Com.Nostra13.Universalimageloader.Core.DisplayImageOptions options;

                /// <summary>
                /// Listener passed to every DisplayImage call this adapter makes.
                /// </summary>
                private global::Com.Nostra13.Universalimageloader.Core.Listener.IImageLoadingListener animateFirstListener
                    = new MyImageLoadingListener();

                public override ClaimImageInfo this[int position]
                {
                    get { return DataSource[position]; }
                }

                public override int Count
                {
                    get { return DataSource.Count; }
                }

                public override long GetItemId(int position)
                {
                    return position;
                }

                class ViewHolder : Java.Lang.Object
                {
                    public ImageView txtImage;
                }

                public override View GetView(int position, View convertView, ViewGroup parent)
                {
                    ViewHolder holder;
                    if (convertView == null)
                    {
                        convertView = Context.LayoutInflater.Inflate(Resource.Layout.FeedingImageItem, parent, false);

                        holder = new ViewHolder();
                        holder.txtImage = convertView.FindViewById<ImageView>(Resource.Id.txtFeedingImg);

                        convertView.Tag = holder;
                    }
                    else
                    {
                        holder = (ViewHolder)convertView.Tag;
                    }

                    var model = DataSource[position];
                    // A thumbnail is requested only for an absolute, well-formed URL. For any
                    // other value no load starts and the cell is left as it is.
                    if (Uri.IsWellFormedUriString(model.ImageThumUrl, UriKind.Absolute))
                    {
                        global::Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance.DisplayImage(model.ImageThumUrl, holder.txtImage, options, animateFirstListener);
                    }

                    return convertView;
                }
            }
        }
    }
}
