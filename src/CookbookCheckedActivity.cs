/*
 * Shows a paged, pull-to-refresh list of dishes for the user's organization and the method code
 * passed in as "Mode", lets the user tick dishes, and returns the ticked ones to the caller as
 * JSON. Refresh and LoadMore both send the shared request through CookbookService.GetMenu with
 * RefreshCompleted as the callback. Refresh reloads page 1 and LoadMore advances the page number.
 * The adapter is built from the first non-empty page and seeded with the comma-separated "Ids"
 * extra, and later pages are appended to its list. Tick state lives on each MenuInfo: the adapter
 * reads it when drawing rows, and CompleteClick reads it when finishing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Graphics;
using Java.Lang;
using Android.Support.V4.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity]
    public class CookbookCheckedActivity : FrameActivity
    {
        public CookbookService cookbookService = new CookbookService();
        private View searchBar;
        private SwipeRefreshLayout refresher;
        private MyListView listview;
        /// <summary>
        /// Stays null until the first non-empty page arrives; CompleteClick and RefreshCompleted
        /// use null to mean nothing has been loaded yet.
        /// </summary>
        private MyAdapter adapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.cookbookCheckedLayout);
            
            Caption = "选择菜品";
            Right.SetBackgroundResource(Resource.Mipmap.actionbar_search);
            Right.Click += RightClick;

            searchBar = FindViewById(Resource.Id.searchBar);

            refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
            refresher.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenLight, Android.Resource.Color.HoloOrangeLight, Android.Resource.Color.HoloRedLight);
            refresher.Refresh += Refresh;
            listview = FindViewById<MyListView>(Resource.Id.listview);
            listview.ItemClick += ItemClick;
            listview.LoadMore += LoadMore;
            

            var left = FindViewById(Resource.Id.llClose);
            left.Click += OnLeft;

            var right = FindViewById(Resource.Id.llComplete);
            right.Click += CompleteClick;

            // PageNum is the only field of this request that the paging code changes afterwards;
            // organization, mode and page size stay fixed for the life of the activity.
            request = new GetMenuInfo.Request
            {
                OrganizationId = Setting.User.OrganizationId,
                FoodMethodCode = Intent.GetStringExtra("Mode"),
                PageSize = 10,
                PageNum = 1
            };
            // The first load goes through Refresh with a null sender; with no adapter yet nothing
            // is cleared, and the page is set to 1.
            Refresh(null, EventArgs.Empty);
        }

        private void CompleteClick(object sender, EventArgs e)
        {
            // With nothing loaded (the first page not come yet, failed or empty) it closes like
            // the close button, so the caller keeps the dishes it had.
            if (adapter == null)
            {
                OnLeft(sender, e);
                return;
            }
            // Only dishes already loaded into the list can be returned; ticked state lives on each
            // MenuInfo, and a chosen dish whose row was never drawn still has its id in Ids.
            var models = adapter.DataSource.Where(m => m.Checked || adapter.Ids.Any(id => int.Parse(id) == m.MenuId));
            var intent = new Intent();
            // The caller gets the ticked MenuInfo objects as a JSON array under "Models"; with
            // nothing ticked it gets an empty array.
            intent.PutExtra("Models", JsonConvert.SerializeObject(models));
            SetResult(Result.Ok, intent);
            Finish();
            FinishAnimation();
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes DataSource directly; the toggle is stored on the model, and
            // NotifyDataSetChanged redraws the rows so GetView copies it into the tick mark's
            // Selected state.
            var model = adapter.DataSource[e.Position];
            model.Checked = !model.Checked;
            adapter.NotifyDataSetChanged();
        }

        private void RightClick(object sender, EventArgs e)
        {
            // Only shows or hides the search bar; nothing else in this activity reads it.
            searchBar.Visibility = searchBar.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LoadMore()
        {
            // The page number is advanced before the call; a failure rolls it back, but an empty
            // page does not, so a later load-more asks for the next page after that.
            request.PageNum += 1;
            Loading.Show();
            cookbookService.GetMenu(request, RefreshCompleted);
        }

        private void Refresh(object sender, EventArgs e)
        {
            // The list is cleared in place so the adapter stays attached to the list view;
            // RefreshCompleted then sees a non-null adapter and appends the new page to the
            // emptied list.
            if (adapter != null && adapter.DataSource != null)
            {
                adapter.DataSource.Clear();
                adapter.NotifyDataSetChanged();
            }
            request.PageNum = 1;
            Loading.Show();
            cookbookService.GetMenu(request, RefreshCompleted);
        }

        private void RefreshCompleted(System.Exception e, GetMenuInfo.Response response)
        {
            // The swipe spinner is stopped for every outcome, including load-more calls that never
            // started it.
            if (refresher.Refreshing) refresher.Refreshing = false;
            Loading.Hide();
            if (e != null)
            {
                // A failure undoes the advance made by LoadMore, e.g. a failed request for page 3
                // leaves PageNum at 2 so the next load-more asks for page 3 again; page 1 is never
                // decremented.
                if (request.PageNum > 1) request.PageNum--;
                ShowToast(e.Message, ToastLength.Short);
                return;
            }

            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                if (request.PageNum > 1) request.PageNum--;
                ShowToast(response.Result.ResultDesc, ToastLength.Short);
                return;
            }

            if (response.Data == null || response.Data.Count <= 0)
            {
                // An empty reply past page 1 marks the end of the list, and on page 1 it means
                // there is nothing at all. Neither case touches the adapter, so a refresh that
                // returns nothing leaves the cleared list empty.
                if (request.PageNum > 1) ShowToast("没有更多的数据", ToastLength.Short);
                else ShowToast("暂无数据", ToastLength.Short);
                return;
            }

            if (adapter == null)
            {
                // Ids is read only here, when the adapter is built; later refreshes keep the same
                // adapter with whatever ids GetView has not yet consumed.
                var checkedIds = Intent.GetStringExtra("Ids");
                // Empty entries are dropped, so "3,,7," yields ids 3 and 7.
                adapter = new MyAdapter { Context = this, DataSource = response.Data, Ids = checkedIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList() };
                listview.Adapter = adapter;
            }
            else
            {
                adapter.DataSource.AddRange(response.Data);
                adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Binds MenuInfo rows and also holds the ids still waiting to be pre-ticked.
        /// </summary>
        private class MyAdapter : BaseAdapter<MenuInfo>
        {
            public Activity Context { get; set; }
            public List<MenuInfo> DataSource { get; set; }
            public List<string> Ids { get; set; }

            DisplayImageOptions options;
            private IImageLoadingListener animateFirstListener = new MyImageLoadingListener();

            private class ViewHolder : Java.Lang.Object
            {
                public Android.Views.View txtType;
                public ImageView txtImage;
                public TextView txtName, txtPrice;
                public View txtChecked;
            }

            public MyAdapter()
            {
                // One options object with disk caching is shared by every row's image request.
                options = new DisplayImageOptions.Builder().CacheOnDisc(true).Build();
            }


            public override MenuInfo this[int position]
            {
                get { return DataSource[position]; }
            }

            public override int Count
            {
                get { return DataSource.Count; }
            }

            /// <summary>
            /// The id is only the row position, so it does not follow a dish when the list is
            /// cleared or appended to.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                // Rows are recycled: a new view has its child views looked up once and stored in
                // Tag, and a recycled one reuses them, so every field below must be set on each
                // call to overwrite the previous dish.
                if (convertView == null)
                {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.cookbookCheckedItemLayout, parent, false);
                    holder = new ViewHolder
                    {
                        txtType = convertView.FindViewById<Android.Views.View>(Resource.Id.txtType),
                        txtImage = convertView.FindViewById<ImageView>(Resource.Id.txtImage),
                        txtName = convertView.FindViewById<TextView>(Resource.Id.txtName),
                        txtPrice = convertView.FindViewById<TextView>(Resource.Id.txtPrice),
                        txtChecked = convertView.FindViewById<View>(Resource.Id.ivChecked)
                    };
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }

                var model = DataSource[position];
                // Pre-selection happens lazily as rows are drawn, so a previously chosen dish only
                // shows ticked once its row has been displayed; CompleteClick still returns unseen
                // ones by the ids left in Ids.
                if (Ids != null)
                {
                    var id = Ids.FirstOrDefault(m => int.Parse(m) == model.MenuId);
                    if (id != null)
                    {
                        model.Checked = true;
                        // Removing the matched id makes pre-selection happen once per dish, so if
                        // the user later unticks it, redrawing the row does not tick it again and
                        // CompleteClick no longer returns it.
                        Ids.Remove(id);
                    }
                }
                holder.txtName.Text = model.MenuName;
                // The second text line lists the dish's material names, e.g. items named A and B
                // show as "A,B".
                holder.txtPrice.Text = string.Join(",", model.Items.Select(m => m.MaterialName));
                holder.txtChecked.Selected = model.Checked;
                ImageLoader.Instance.DisplayImage(model.MenuImgThumUrl, holder.txtImage, options, animateFirstListener);

                // Type codes outside these four clear the recycled row's previous colour.
                switch (model.MenuTypeCode)
                {
                    case "Meat":
                        holder.txtType.SetBackgroundColor(Color.Rgb(255, 114, 97));
                        break;
                    case "Vegetable":
                        holder.txtType.SetBackgroundColor(Color.Rgb(51, 204, 153));
                        break;
                    case "Staple":
                        holder.txtType.SetBackgroundColor(Color.Rgb(255, 190, 96));
                        break;
                    case "Soup":
                        holder.txtType.SetBackgroundColor(Color.Rgb(74, 177, 194));
                        break;
                    default:
                        holder.txtType.SetBackgroundResource(0);
                        break;
                }
                
                return convertView;
            }

            public void RemoveView(int position)
            {
                DataSource.RemoveAt(position);
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Shared paging state: Refresh sets PageNum to 1, LoadMore advances it, and
        /// RefreshCompleted rolls it back on failure.
        /// </summary>
        private GetMenuInfo.Request request;
    }
}
