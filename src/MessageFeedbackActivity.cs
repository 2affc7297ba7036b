/*
 * Shows two paged lists, notices and the user's feedback, in a ViewFlipper that a radio group
 * switches. Each list has its own request, service, refresher and adapter. Refresh clears the list
 * and asks for page 1, LoadMore asks for the next page, and the matching RefreshCompleted stops
 * the spinner, rolls back the page on failure, and either creates the adapter from the first page
 * or appends to it. The adapter fields also serve as "loaded" markers, which CheckedChange and
 * OnActivityResult use to load the feedback list only when needed. Tapping a notice opens its
 * content or URL, and the send button starts FeedbackActivity.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Android.Graphics;

namespace Canteen.Droid {

    [Activity]
    public class MessageFeedbackActivity : FrameActivity {

        private ViewFlipper viewFlipper;
        private SwipeRefreshLayout refresher1, refresher2;
        private MyListView listview1, listview2;
        /// <summary>
        /// These stay null until the first non-empty page arrives, and code elsewhere treats null
        /// as "list not loaded yet".
        /// </summary>
        private Adapter1 adapter1;
        private Adapter2 adapter2;

        protected override void OnCreate(Bundle bundle) {

            base.OnCreate(bundle);
            SetContent(Resource.Layout.MessageFeedback);
            Caption = "消息与反馈";

            var rgFilter = FindViewById<RadioGroup>(Resource.Id.rgFilter);
            rgFilter.CheckedChange += CheckedChange;

            viewFlipper = FindViewById<ViewFlipper>(Resource.Id.viewFlipper);

            refresher1 = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher1);
            // Both refreshers cycle through the same four colours for the spinning indicator;
            // pulling down calls Refresh1 or Refresh2.
            refresher1.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenDark, Android.Resource.Color.HoloOrangeDark, Android.Resource.Color.HoloRedLight);
            refresher1.Refresh += Refresh1;

            refresher2 = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher2);
            refresher2.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenDark, Android.Resource.Color.HoloOrangeDark, Android.Resource.Color.HoloRedLight);
            refresher2.Refresh += Refresh2;

            listview1 = FindViewById<MyListView>(Resource.Id.listview1);
            // LoadMore and ItemClick come from MyListView; the LoadMore handlers advance the page
            // of the matching request.
            listview1.LoadMore += LoadMore1;
            listview1.ItemClick += ItemClick1;

            listview2 = FindViewById<MyListView>(Resource.Id.listview2);
            listview2.LoadMore += LoadMore2;
            listview2.ItemClick += ItemClick2;

            var imgSend = FindViewById(Resource.Id.imgSend);
            imgSend.Click += FeedbackClick;

            // Paging starts at page 1 with 10 items per page. Refresh1 resets PageNum and StartId
            // to these values, and LoadMore1 advances PageNum; a failed load-more rolls it back.
            req1 = new GetMsgInfo.Request {
                StartId = 0,
                PageSize = 10,
                PageNum = 1
            };
            // With no signed-in user, the request goes out with all three ids set to 0.
            if (Setting.User != null) {
                req1.OrganizationId = Setting.User.OrganizationId;
                req1.UserId = Setting.User.UserId;
                req1.RoleId = Setting.User.RoleId;
            } else {
                req1.OrganizationId = 0;
                req1.UserId = 0;
                req1.RoleId = 0;
            }

            // The feedback request has no StartId, so only its PageNum is reset on refresh.
            req2 = new GetFeedbackInfo.Request {
                PageSize = 10,
                PageNum = 1
            };
            if (Setting.User != null) {
                req2.OrganizationId = Setting.User.OrganizationId;
                req2.UserId = Setting.User.UserId;
                req2.RoleId = Setting.User.RoleId;
            } else {
                req2.OrganizationId = 0;
                req2.UserId = 0;
                req2.RoleId = 0;
            }

            // Only the notice tab loads at start. The feedback tab loads on its first selection in
            // CheckedChange, or when a feedback is sent before that.
            Refresh1(null, EventArgs.Empty);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok) {
                switch (requestCode) {

                    // A newly submitted feedback comes back as JSON in "Model" and is appended to
                    // the end of the list locally, with no refetch. If the feedback tab was never
                    // loaded, it is loaded now, the new item with the earlier ones.
                    case FEEDBACK:
                        FeedbackInfo model = JsonConvert.DeserializeObject<FeedbackInfo>(data.GetStringExtra("Model"));
                        if (adapter2 == null) {
                            Refresh2(null, EventArgs.Empty);
                        } else {
                            adapter2.DataSource.Add(model);
                            adapter2.NotifyDataSetChanged();
                        }
                        break;
                }
            }
        }

        void FeedbackClick(object sender, EventArgs e) {
            // Request code FEEDBACK lets OnActivityResult recognise the new feedback when it comes
            // back.
            StartActivityForResult(typeof(FeedbackActivity), FEEDBACK);
            OverridePendingTransition(Resource.Animation.fragment_slide_left_enter, Resource.Animation.fragment_slide_left_exit);
        }

        void ItemClick1(object sender, AdapterView.ItemClickEventArgs e) {
            MessageInfo model = adapter1[e.Position];
            // A notice without a URL opens in MessageViewActivity, which renders MessageContent as
            // HTML with the title as caption. A notice with a URL goes to whatever app handles
            // ACTION_VIEW for it.
            if (string.IsNullOrEmpty(model.MessageUrl)) {
                var intent = new Android.Content.Intent(this, typeof(MessageViewActivity));
                intent.PutExtra("Caption", model.MessageTitle);
                intent.PutExtra("Content", model.MessageContent);
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.fragment_slide_left_enter, Resource.Animation.fragment_slide_left_exit);
            } else {
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse(model.MessageUrl));
                StartActivity(intent);
            }
        }

        void ItemClick2(object sender, AdapterView.ItemClickEventArgs e) {
            FeedbackInfo model = adapter2[e.Position];
            // Only feedback whose status code is "Reply" opens the detail screen, with the item
            // passed as JSON in "Model"; taps on other items do nothing.
            if (model.FeedbackStatusCode == "Reply") {
                var intent = new Android.Content.Intent(this, typeof(FeedbackViewActivity));
                intent.PutExtra("Model", JsonConvert.SerializeObject(model));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.fragment_slide_left_enter, Resource.Animation.fragment_slide_left_exit);
            }
        }

        #region 暂定

        /// <summary>
        /// Request code for FeedbackActivity, matched in OnActivityResult.
        /// </summary>
        private const int FEEDBACK = 1;

        #endregion

        MessageService messageService = new MessageService();
        private void Refresh1(object sender, EventArgs e) {
            // The list is emptied at once so stale items do not show while page 1 loads. The same
            // list object is kept, so the adapter goes on using it when the reply arrives.
            if (adapter1 != null && adapter1.DataSource != null) {
                adapter1.DataSource.Clear();
                adapter1.NotifyDataSetChanged();
            }
            req1.PageNum = 1;
            req1.StartId = 0;
            Loading.Show();
            messageService.GetMsg(req1, RefreshCompleted1);
        }

        GetMsgInfo.Request req1;
        /// <summary>
        /// Fetches the next page with the same filters, and RefreshCompleted1 appends it.
        /// </summary>
        private void LoadMore1() {
            req1.PageNum++;
            Loading.Show();
            messageService.GetMsg(req1, RefreshCompleted1);
        }

        void RefreshCompleted1(Exception e, GetMsgInfo.Response response) {
            // Stops the pull-down spinner on every outcome, since this handler serves both
            // pull-to-refresh and load-more.
            if (refresher1.Refreshing) {
                refresher1.Refreshing = false;
            }
            Loading.Hide();
            if (e != null) {
                // On failure the page number goes back by one, so the next load-more asks for the
                // same page again; page 1 is never lowered.
                if (req1.PageNum > 1) req1.PageNum--;
                ShowToast(e.Message);
            } else if (response.Result.ResultNum != (int)EnumResult.Success) {
                if (req1.PageNum > 1) req1.PageNum--;
                ShowToast(response.Result.ResultDesc);
            } else {
                // Only the success code reaches this switch, because every other result code was
                // handled above.
                switch (response.Result.ResultNum) {

                    case (int)EnumResult.Success:
                        if (response.Data != null && response.Data.Count > 0) {
                            if (adapter1 == null) {
                                // The first non-empty page becomes the adapter's own list, and
                                // later pages are appended to that list in place.
                                listview1.Adapter = adapter1 = new Adapter1 { Context = this, DataSource = response.Data };
                            } else {
                                adapter1.DataSource.AddRange(response.Data);
                                adapter1.NotifyDataSetChanged();
                            }
                        } else {
                            // An empty reply on page 1 means there are no notices at all; on a
                            // later page it means the end of the list.
                            if (req1.PageNum > 1) {
                                ShowToast("没有更多的数据");
                            } else {
                                ShowToast("没有新消息");
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        FeedbackService feedbackService = new FeedbackService();

        /// <summary>
        /// Works like Refresh1, for the feedback tab.
        /// </summary>
        private void Refresh2(object sender, EventArgs e) {
            if (adapter2 != null && adapter2.DataSource != null) {
                adapter2.DataSource.Clear();
                adapter2.NotifyDataSetChanged();
            }
            req2.PageNum = 1;
            Loading.Show();
            feedbackService.GetFeedback(req2, RefreshCompleted2);
        }

        GetFeedbackInfo.Request req2;
        private void LoadMore2() {
            req2.PageNum++;
            Loading.Show();
            feedbackService.GetFeedback(req2, RefreshCompleted2);
        }

        /// <summary>
        /// Same flow as RefreshCompleted1, for feedback: roll back the page on failure, create or
        /// extend adapter2 on success, and tell an empty first page apart from the end of the list.
        /// </summary>
        void RefreshCompleted2(Exception e, GetFeedbackInfo.Response response) {
            if (refresher2.Refreshing) {
                refresher2.Refreshing = false;
            }
            Loading.Hide();
            if (e != null) {
                if (req2.PageNum > 1) req2.PageNum--;
                ShowToast(e.Message);
            } else if (response.Result.ResultNum != (int)EnumResult.Success) {
                if (req2.PageNum > 1) req2.PageNum--;
                ShowToast(response.Result.ResultDesc);
            } else {
                switch (response.Result.ResultNum) {

                    case (int)EnumResult.Success:
                        if (response.Data != null && response.Data.Count > 0) {
                            if (adapter2 == null) {
                                listview2.Adapter = adapter2 = new Adapter2 { Context = this, DataSource = response.Data };
                            } else {
                                adapter2.DataSource.AddRange(response.Data);
                                adapter2.NotifyDataSetChanged();
                            }
                        } else {
                            if (req2.PageNum > 1) {
                                ShowToast("没有更多的数据");
                            } else {
                                ShowToast("暂无数据");
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// radFilter1 shows the notice tab and radFilter2 the feedback tab; with two children in
        /// the flipper, ShowNext and ShowPrevious each switch to the other one. The feedback list
        /// is fetched only on its first selection, while adapter2 is still null.
        /// </summary>
        public void CheckedChange(Object sender, RadioGroup.CheckedChangeEventArgs e) {
            switch (e.CheckedId) {
                case Resource.Id.radFilter1:
                    viewFlipper.SetInAnimation(this, Resource.Animation.fragment_slide_left_in);
                    viewFlipper.SetOutAnimation(this, Resource.Animation.fragment_slide_right_out);
                    viewFlipper.ShowPrevious();
                    break;

                case Resource.Id.radFilter2:
                    if (adapter2 == null) {
                        Refresh2(null, EventArgs.Empty);
                    }
                    viewFlipper.SetInAnimation(this, Resource.Animation.fragment_slide_left_enter);
                    viewFlipper.SetOutAnimation(this, Resource.Animation.fragment_slide_left_out);
                    viewFlipper.ShowNext();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Binds notices to rows that show title and creation date. It reads DataSource directly,
        /// so callers must call NotifyDataSetChanged after changing that list.
        /// </summary>
        class Adapter1 : BaseAdapter<MessageInfo> {

            public List<MessageInfo> DataSource { get; set; }
            public Android.App.Activity Context { get; set; }

            public override MessageInfo this[int position] {
                get {
                    return DataSource[position];
                }
            }

            public override int Count {
                get {
                    return DataSource.Count;
                }
            }

            /// <summary>
            /// The position serves as the id, since items have no other id here.
            /// </summary>
            public override long GetItemId(int position) {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent) {
                ViewHolder holder;
                // Inflates a row only when the list has no view to recycle, and caches its
                // TextViews in the view's Tag; a recycled view reuses the cached holder.
                if (convertView == null) {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.MessageFeedback_Message, parent, false);
                    holder = new ViewHolder();
                    holder.txtCaption = convertView.FindViewById<TextView>(Resource.Id.txtCaption);
                    holder.txtDate = convertView.FindViewById<TextView>(Resource.Id.txtDate);
                    convertView.Tag = holder;
                } else {
                    holder = (ViewHolder)convertView.Tag;
                }

                MessageInfo model = DataSource[position];
                holder.txtCaption.Text = model.MessageTitle;
                holder.txtDate.Text = model.CreateDate.ToString("yyyy-MM-dd");

                return convertView;
            }

            /// <summary>
            /// Derives from Java.Lang.Object because View.Tag holds only Java objects.
            /// </summary>
            private class ViewHolder : Java.Lang.Object {

                public TextView txtCaption, txtDate;

            }

        }

        /// <summary>
        /// Binds feedback rows with title, content, date and status name, and colours the status
        /// badge by status code.
        /// </summary>
        class Adapter2 : BaseAdapter<FeedbackInfo> {

            public List<FeedbackInfo> DataSource { get; set; }
            public Android.App.Activity Context { get; set; }

            public override FeedbackInfo this[int position] {
                get {
                    return DataSource[position];
                }
            }

            public override int Count {
                get {
                    return DataSource.Count;
                }
            }

            public override long GetItemId(int position) {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent) {
                ViewHolder holder;
                if (convertView == null) {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.MessageFeedback_Feedback, parent, false);
                    holder = new ViewHolder();
                    holder.txtCaption = convertView.FindViewById<TextView>(Resource.Id.txtCaption);
                    holder.txtContent = convertView.FindViewById<TextView>(Resource.Id.txtContent);
                    holder.txtDate = convertView.FindViewById<TextView>(Resource.Id.txtDate);
                    holder.txtReply = convertView.FindViewById<TextView>(Resource.Id.txtReply);
                    convertView.Tag = holder;
                } else {
                    holder = (ViewHolder)convertView.Tag;
                }

                FeedbackInfo model = DataSource[position];
                holder.txtCaption.Text = model.FeedbackTitle;
                holder.txtContent.Text = model.FeedbackContent;
                holder.txtDate.Text = model.CreateDate.ToString("yyyy-MM-dd");
                holder.txtReply.Text = model.FeedbackStatusName;
                // Submitted and unanswered feedback gets an orange badge and answered feedback a
                // green one; other codes set no colour.
                switch (model.FeedbackStatusCode) {
                    case "Submit":
                    case "Noreply":
                        holder.txtReply.SetBackgroundColor(Color.Rgb(247, 149, 78));
                        break;
                    case "Reply":
                        holder.txtReply.SetBackgroundColor(Color.Rgb(67, 201, 152));
                        break;
                    default:
                        break;
                }

                return convertView;
            }

            private class ViewHolder : Java.Lang.Object {

                public TextView txtCaption, txtContent, txtDate, txtReply;

            }

        }
    }
}
