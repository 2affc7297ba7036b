/*
 * Shows a paged, swipe-to-delete list of materials. Pages are fetched through
 * MaterialService.GetMaterial with one shared request object: pull-to-refresh clears the list and
 * restarts at page 1, and load-more raises PageNum. Both paths end in RefreshCompleted, which
 * creates the adapter on the first non-empty page and appends later pages. Adding and editing
 * happen in MaterialEditActivity, whose JSON result is merged back in OnActivityResult. A
 * swipe-dismiss sends one delete per row, and the row is removed only after the server reports
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Graphics;
using Android.Content;
using Android.Graphics.Drawables;
using Newtonsoft.Json;
using FortySevenDeg.SwipeListView;
using Android.Preferences;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Support.V4.Widget;

namespace Canteen.Droid
{
	public class MaterialFragment : FrameFragment
	{
        View searchBar;
        SwipeRefreshLayout refresher;
        MySwipeListView listview;
        MyAdapter adapter;
        public MaterialService materialService = new MaterialService();
        /// <summary>
        /// Built once in OnCreate and reused for every page. Its RequestCode is generated only once
        /// by the RequestModel constructor, and PageNum is the shared paging cursor that Refresh,
        /// LoadMore and RefreshCompleted all change.
        /// </summary>
        GetMaterialInfo.Request request;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Setting.User is dereferenced directly, so creating this fragment without a signed-in
            // user throws. OrganizationId here overrides the value the base constructor copied.
            request = new GetMaterialInfo.Request() { OrganizationId = Setting.User.OrganizationId, PageSize = 10, PageNum = 1 };
        }

        protected override void OnAttachToMain(MainActivity activity)
        {
            activity.ClearCheck();
        }

        /// <summary>
        /// Wires the refresher, list and add button, then calls Refresh to load the first page. The
        /// Right button carries the refresh icon but toggles the search bar; reloading is done by
        /// the pull gesture.
        /// </summary>
        protected override void InitializeComponent()
        {
            SetContent(Resource.Layout.material);
            Caption = "原料管理";
            Right.SetBackgroundResource(Resource.Drawable.ic_action_refresh);
            Right.Click += RightClick;
            searchBar = FindViewById(Resource.Id.searchBar);

            refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefreshLayout1);
            refresher.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenDark, Android.Resource.Color.HoloOrangeDark, Android.Resource.Color.HoloRedLight);
            refresher.Refresh += Refresh;
            listview = FindViewById<MySwipeListView>(Resource.Id.listView1);
            listview.FrontViewClicked += ItemClick;
            listview.LoadMore += LoadMore;
            listview.Dismissed += Dismissed;

            var add = FindViewById(Resource.Id.add);
            add.Click += (sender, e) =>
            {
                StartActivityForResult(new Intent(Activity, typeof(MaterialEditActivity)), 1);
                Activity.OverridePendingTransition(Resource.Animation.push_in, Resource.Animation.push_out);
            };

            Refresh(null, EventArgs.Empty);
        }

        /// <summary>
        /// Request code 1 comes from the add button and code 2 from ItemClick; both return the
        /// edited material as JSON in the "Model" extra. Case 1 notifies and returns on its own,
        /// while case 2 breaks out to the shared NotifyDataSetChanged below.
        /// </summary>
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case 1:
                        {
                            var model = JsonConvert.DeserializeObject<MaterialInfo>(data.GetStringExtra("Model"));
                            // If the first page came back empty, no adapter exists yet, so adding
                            // creates one around a new empty list. A later non-empty page then
                            // appends to that list.
                            if (adapter == null)
                            {
                                adapter = new MyAdapter()
                                {
                                    Context = Activity,
                                    DataSource = new List<MaterialInfo>()
                                };
                                listview.Adapter = adapter;
                            }
                            adapter.DataSource.Add(model);
                            adapter.NotifyDataSetChanged();
                            // Jumps to the end of the list so the newly appended item is in
                            // view.
                            listview.SetSelection(adapter.Count - 1);
                            return;
                        }
                    case 2:
                        {
                            // Case 2 uses the adapter without a null check; it is reached only
                            // after ItemClick, which already read a row from the adapter.
                            var model = JsonConvert.DeserializeObject<MaterialInfo>(data.GetStringExtra("Model"));
                            // The item is matched by MaterialId; if no item matches, FindIndex
                            // returns -1 and there is no row to replace.
                            var index = adapter.DataSource.FindIndex(m => m.MaterialId == model.MaterialId);
                            if (index >= 0)
                                adapter.DataSource[index] = model;
                            break;
                        }
                    default:
                        return;
                }
                adapter.NotifyDataSetChanged();
            }
        }

        private void RightClick(object sender, EventArgs e)
        {
            searchBar.Visibility = searchBar.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The row is serialized whole; its JsonIgnore flags Removed and Checked are not carried to
        /// the edit screen.
        /// </summary>
        private void ItemClick(object sender, FortySevenDeg.SwipeListView.SwipeListViewClickedEventArgs e)
        {
            var item = adapter[e.Position];
            var intent = new Intent(Activity, typeof(MaterialEditActivity));
            intent.PutExtra("Model", JsonConvert.SerializeObject(item));
            StartActivityForResult(intent, 2);
            Activity.OverridePendingTransition(Resource.Animation.push_in, Resource.Animation.push_out);
        }

        /// <summary>
        /// Clearing the existing list, rather than replacing it, keeps the adapter.
        /// RefreshCompleted then takes its AddRange branch. For example, 20 rows are cleared, then
        /// page 1 appends 10, leaving 10.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            if (adapter != null && adapter.DataSource != null)
            {
                adapter.DataSource.Clear();
                adapter.NotifyDataSetChanged();
            }
            request.PageNum = 1;
            MyActivity.Loading.Show();
            materialService.GetMaterial(request, RefreshCompleted);
        }

        private void LoadMore()
        {
            // PageNum is raised before the call; a failure lowers it again, so the next load-more
            // asks for the same page, while an empty page keeps it.
            request.PageNum++;
            MyActivity.Loading.Show();
            materialService.GetMaterial(request, RefreshCompleted);
        }

        /// <summary>
        /// Handles both refresh and load-more results and always hides the spinner first. If a
        /// load-more of page 3 fails, PageNum goes back to 2, while a failure on page 1 leaves it
        /// at 1.
        /// </summary>
        private void RefreshCompleted(Exception e, GetMaterialInfo.Response response)
        {
            if (refresher.Refreshing)
            {
                refresher.Refreshing = false;
            }
            MyActivity.Loading.Hide();
            if (e != null)
            {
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
            // An empty first page shows the no-data toast; an empty later page shows the
            // no-more-data toast. Either way the list is left unchanged.
            if (response.Data == null || response.Data.Count <= 0)
            {
                if (request.PageNum > 1)
                {
                    ShowToast("没有更多的数据", ToastLength.Short);
                }
                else
                {
                    ShowToast("暂无数据", ToastLength.Short);
                }
                return;
            }
            if (adapter == null)
            {
                // The first non-empty page's response.Data list becomes the DataSource itself;
                // later pages, adds and deletes all modify that same list.
                adapter = new MyAdapter()
                {
                    Context = Activity,
                    DataSource = response.Data
                };
                listview.Adapter = adapter;
            }
            else
            {
                adapter.DataSource.AddRange(response.Data);
                adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Each dismissed row is marked and its delete sent; RemoveCompleted takes the row off the
        /// list once the server answers.
        /// </summary>
        private void Dismissed(object sender, FortySevenDeg.SwipeListView.SwipeListViewDismissedEventArgs e)
        {
            // Positions are read before any row is removed, because removal only happens later in
            // RemoveCompleted, so the order of the loop does not shift them. Each row gets its own
            // request and its own Loading.Show.
            foreach (var position in e.ReverseSortedPositions)
            {
                var item = adapter[position];
                // Removed marks the row whose delete is in flight; RemoveCompleted is handed the
                // row itself instead of its position.
                item.Removed = true;
                MyActivity.Loading.Show();
                // OrganizationId from the row overrides the one the RequestModel constructor took
                // from the signed-in user.
                materialService.DelMaterial(new DelMaterialInfo.Request()
                {
                    OrganizationId = item.OrganizationId,
                    MaterialIdGroup = item.MaterialId.ToString()
                }, (ex, response) => RemoveCompleted(item, ex, response));
            }
        }

        /// <summary>
        /// The response carries no id, so each delete's completion is handed the row it was sent
        /// for; with several deletes in flight, each reply acts on its own row.
        /// </summary>
        private void RemoveCompleted(MaterialInfo removeModel, Exception e, DelMaterialInfo.Response response)
        {
            // Hide runs once per completed delete, matching the Show made for that row in
            // Dismissed.
            MyActivity.Loading.Hide();
            if (e != null)
            {
                removeModel.Removed = false;
                ShowToast(e.Message, ToastLength.Short);
                return;
            }
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                removeModel.Removed = false;
                ShowToast(response.Result.ResultDesc, ToastLength.Short);
                return;
            }
            // A refresh while the delete was pending replaces the rows; then there is none to remove.
            var selectIndex = adapter.DataSource.FindIndex(m => m.MaterialId == removeModel.MaterialId);
            if (selectIndex >= 0)
                adapter.RemoveView(selectIndex);
        }

        /// <summary>
        /// GetItemId returns the position, so item ids change whenever a row above is removed.
        /// </summary>
        class MyAdapter : BaseAdapter<MaterialInfo>
        {
            public global::Android.App.Activity Context { get; set; }
            public List<MaterialInfo> DataSource { get; set; }
            public override MaterialInfo this[int position] { get { return DataSource[position]; } }
            public override int Count { get { return DataSource.Count; } }
            public override long GetItemId(int position) { return position; }


            private global::Com.Nostra13.Universalimageloader.Core.DisplayImageOptions options;

            private global::Com.Nostra13.Universalimageloader.Core.Listener.IImageLoadingListener animateFirstListener =
              new MyImageLoadingListener();


            public MyAdapter()
                : base()
            {
                // Images are cached on disc, so a thumbnail URL already fetched can be displayed
                // without downloading it again.
                options = new DisplayImageOptions.Builder()
                  .CacheOnDisc(true).Build();
            }

            /// <summary>
            /// Reuses convertView with a ViewHolder stored in Tag, so FindViewById runs only when a
            /// row is first inflated. The parent is cast to SwipeListView, so this adapter works
            /// only inside one; any other parent throws InvalidCastException.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                if (convertView == null)
                {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.material_item, parent, false);
                    holder = new ViewHolder();
                    holder.txtImage = convertView.FindViewById<ImageView>(Resource.Id.img);
                    holder.txtName = convertView.FindViewById<TextView>(Resource.Id.name);
                    holder.txtPrice = convertView.FindViewById<TextView>(Resource.Id.price);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }
                ((SwipeListView)parent).Recycle(convertView, position);
                var entity = DataSource[position];
                holder.txtName.Text = entity.MaterialName;
                // F2 always prints two decimals in the current culture's format, e.g. 12.5 becomes
                // "12.50" followed by the fixed unit text.
                holder.txtPrice.Text = string.Format("{0}元公斤", entity.MaterialDefaultPrice.ToString("F2"));
                Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance.DisplayImage(entity.MaterialImgThumUrl,
                    holder.txtImage, options, animateFirstListener);
                return convertView;
            }


            /// <summary>
            /// Derives from Java.Lang.Object because View.Tag only accepts Java objects in
            /// Xamarin.Android.
            /// </summary>
            class ViewHolder : Java.Lang.Object
            {
                public ImageView txtImage;
                public TextView txtName;
                public TextView txtPrice;
            }

            /// <summary>
            /// Removes by index and redraws immediately. RemoveCompleted finds the index again by
            /// MaterialId because positions may have shifted since the swipe.
            /// </summary>
            public void RemoveView(int position)
            {
                DataSource.RemoveAt(position);
                NotifyDataSetChanged();
            }
        }
    }
}
