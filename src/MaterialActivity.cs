/*
 * Shows the organization's materials as a paged list with pull-to-refresh, load-more, an optional
 * keyword search, and add, edit and delete. One GetMaterialInfo request object lives as long as
 * the page. The search, refresh and load-more handlers change its keyword or page number, send it
 * through MaterialService, and share RefreshCompleted as the callback. Adding and editing happen
 * in MaterialEditActivity; OnActivityResult merges the returned model by request code 1 (new) or 2
 * (edited). Deleting marks one row as Removed, asks for confirmation, then calls the service and
 * drops the row on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Support.V4.Widget;

namespace Canteen.Droid
{
    /// <summary>
    /// 原料列表页面
    /// </summary>
    [Activity]
    public class MaterialActivity : FrameActivity
    {
        #region Fields

        private EditText txtKeyword;
        private AlertDialog alert;
        private View searchBar;
        private SwipeRefreshLayout refresher;
        /// <summary>
        /// Custom list view. Besides item clicks it raises LoadMore, which fetches the next page.
        /// </summary>
        private MyListView listview;
        /// <summary>
        /// Stays null until the first non-empty page or the first added material creates it.
        /// Handlers reached through a row can only run once it exists.
        /// </summary>
        private MyAdapter adapter;
        /// <summary>
        /// Reused for every page fetch. PageSize stays 10, while PageNum and MaterialKeyword change
        /// between calls.
        /// </summary>
        private GetMaterialInfo.Request request;

        #endregion

        #region Contract

        public MaterialService materialService = new MaterialService();

        #endregion

        #region ctor

        public MaterialActivity()
        {
            // Starts at page 1 with pages of 10, scoped to the signed-in user's organization as
            // read from Setting when the page is constructed.
            request = new GetMaterialInfo.Request()
            {
                OrganizationId = Setting.User.OrganizationId,
                PageSize = 10,
                PageNum = 1
            };
        }

        #endregion

        #region Overrides

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.MaterialPage);

            Caption = "原料管理";
            // The right header button only shows or hides the search bar; searchButton below runs
            // the search.
            Right.SetBackgroundResource(Resource.Drawable.search);
            Right.Click += RightClick;
            txtKeyword = FindViewById<EditText>(Resource.Id.txtKeyword);
            searchBar = FindViewById(Resource.Id.searchBar);

            var searchButton = FindViewById(Resource.Id.searchButton);
            searchButton.Click += SearchClick;

            refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
            refresher.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenLight,
                Android.Resource.Color.HoloOrangeLight, Android.Resource.Color.HoloRedLight);
            refresher.Refresh += Refresh;

            listview = FindViewById<MyListView>(Resource.Id.listview);
            listview.ItemClick += ItemClick;
            listview.ItemLongClick += ItemLongClick;
            listview.LoadMore += LoadMore;

            var btnAdd = FindViewById(Resource.Id.btnAdd);
            // Request code 1 marks a new material, which OnActivityResult appends at the end of
            // the list.
            btnAdd.Click += delegate
            {
                StartActivityForResult(typeof(MaterialEditActivity), 1);
                OverridePendingTransition(Resource.Animation.anim_right_in, Resource.Animation.anim_left_out);
            };

            // Loads the first page as soon as the page is built, through the same path as a
            // pull-to-refresh.
            Refresh(null, EventArgs.Empty);
        }

        #endregion

        #region Methods

        private void SearchClick(object sender, EventArgs e)
        {
            // The keyword stays on the shared request, so later load-more pages keep filtering by
            // it until the search bar is hidden.
            request.MaterialKeyword = txtKeyword.Text;
            Refresh(null, EventArgs.Empty);
        }

        private void ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var model = adapter[e.Position];
            // Only one row may be marked at a time, because RemovedClick picks the row to delete
            // as the first one with Removed set.
            adapter.DataSource.ForEach(m => m.Removed = false);
            model.Removed = true;

            // The button wired to RemovedClick performs the delete; the other button clears this
            // row's mark.
            alert = new AlertDialog.Builder(this).
                SetTitle("提示").
                SetMessage("确定删除【" + model.MaterialName + "】吗？").
                SetNegativeButton("确定", RemovedClick).
                SetPositiveButton("取消", delegate { model.Removed = false; }).
                Create();

            alert.Show();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A result other than Ok changes nothing in the list.
            if (resultCode == Result.Ok)
            {
                MaterialInfo model;
                switch (requestCode)
                {
                    case 1:
                        // Both request codes expect the edit page to return the saved material as
                        // JSON in the Model extra.
                        model = JsonConvert.DeserializeObject<MaterialInfo>(data.GetStringExtra("Model"));
                        // Adding before any page has loaded finds no adapter, so one is created
                        // around an empty list.
                        if (adapter == null)
                            listview.Adapter = adapter = new MyAdapter() { Context = this, DataSource = new List<MaterialInfo>() };
                        adapter.DataSource.Add(model);
                        adapter.NotifyDataSetChanged();
                        // Scrolls to the new last row. With 5 rows before the add, Count becomes 6
                        // and the selection goes to index 5.
                        listview.SetSelection(adapter.Count - 1);
                        break;
                    case 2:
                        model = JsonConvert.DeserializeObject<MaterialInfo>(data.GetStringExtra("Model"));
                        // The edited row is matched by MaterialId, not by position. If a refresh
                        // dropped it meanwhile, only the redraw happens.
                        var index = adapter.DataSource.FindIndex(m => m.MaterialId == model.MaterialId);
                        if (index >= 0)
                            adapter.DataSource[index] = model;
                        adapter.NotifyDataSetChanged();
                        break;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Dismisses any delete prompt still open so the dialog does not outlive the activity.
            if (alert != null)
                alert.Dismiss();
        }

        #endregion

        #region Events

        private void RightClick(object sender, EventArgs e)
        {
            searchBar.Visibility = searchBar.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
            // Hiding the bar clears the keyword for the next fetch, but the rows already shown are
            // not reloaded.
            if (searchBar.Visibility == ViewStates.Gone)
                request.MaterialKeyword = string.Empty;
        }

        private void Refresh(object sender, EventArgs e)
        {
            // Empties the rows before asking for page 1 so old and new data don't mix. The adapter
            // is kept, so RefreshCompleted appends to the same list.
            if (adapter != null && adapter.DataSource != null)
            {
                adapter.DataSource.Clear();
                adapter.NotifyDataSetChanged();
            }
            // Example: after three load-mores PageNum is 4, and a refresh sets it back to 1.
            request.PageNum = 1;
            Loading.Show();
            materialService.GetMaterial(request, RefreshCompleted);
        }

        /// <summary>
        /// Shared completion for refresh and load-more. ResultNum 1 means success; any other value
        /// shows ResultDesc. An empty page after page 1 means the end of the list, and on page 1 it
        /// means no data; PageNum stays in either case. A failed load-more rolls PageNum back.
        /// </summary>
        private void RefreshCompleted(Exception e, GetMaterialInfo.Response response)
        {
            if (refresher.Refreshing)
                refresher.Refreshing = false;
            Loading.Hide();

            if (e != null)
            {
                if (request.PageNum > 1) request.PageNum--;
                ShowToast(e.Message);
            }
            else
            {
                if (response.Result.ResultNum != (int)EnumResult.Success)
                {
                    if (request.PageNum > 1) request.PageNum--;
                    ShowToast(response.Result.ResultDesc);
                    return;
                }
                if (response.Data == null || response.Data.Count == 0)
                {
                    if (request.PageNum > 1)
                        ShowToast("没有更多的数据");
                    else
                        ShowToast("暂无数据");
                    return;
                }
                if (adapter == null)
                    listview.Adapter = adapter = new MyAdapter() { Context = this, DataSource = response.Data };
                else
                {
                    adapter.DataSource.AddRange(response.Data);
                    adapter.NotifyDataSetChanged();
                }
            }
        }

        private void RemovedClick(object sender, DialogClickEventArgs e)
        {
            // The row is found through the Removed mark set by ItemLongClick; the dialog itself
            // carries no row.
            MaterialInfo model = adapter.DataSource.FirstOrDefault(m => m.Removed);

            Loading.Show();
            materialService.DelMaterial(new DelMaterialInfo.Request()
            {
                OrganizationId = model.OrganizationId,
                MaterialIdGroup = model.MaterialId.ToString()
            }, (ex, response) => RemoveCompleted(model, ex, response));
        }

        private void LoadMore()
        {
            // Raised before the call; RefreshCompleted lowers it again on failure. Example: if
            // page 3 fails, PageNum drops back to 2 and the next load-more asks for page 3 again.
            request.PageNum++;
            Loading.Show();
            materialService.GetMaterial(request, RefreshCompleted);
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var model = adapter[e.Position];

            Intent intent = new Intent(this, typeof(MaterialEditActivity));
            // The row's model goes to the edit page as JSON. Request code 2 brings the edited copy
            // back, and it replaces the row by MaterialId.
            intent.PutExtra("Model", JsonConvert.SerializeObject(model));
            StartActivityForResult(intent, 2);
            OverridePendingTransition(Resource.Animation.anim_right_in, Resource.Animation.anim_left_out);
        }

        /// <summary>
        /// On any failure the Removed flag is cleared so the row can be deleted again later. On
        /// success the row of that material, if still listed (a refresh replaces the rows), is
        /// removed from the list by its index.
        /// </summary>
        private void RemoveCompleted(MaterialInfo model, Exception e, DelMaterialInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                model.Removed = false;
                ShowToast(e.Message);
            }
            else
            {
                if (response.Result.ResultNum != (int)EnumResult.Success)
                {
                    model.Removed = false;
                    ShowToast(response.Result.ResultDesc);
                    return;
                }
                var index = adapter.DataSource.FindIndex(m => m.MaterialId == model.MaterialId);
                if (index >= 0)
                    adapter.RemoveView(index);
            }
        }

        #endregion

        #region Models

        /// <summary>
        /// Binds MaterialInfo rows to the MaterialListItem layout. DataSource is the same list the
        /// activity appends to, clears and edits in place, so each change there is followed by
        /// NotifyDataSetChanged.
        /// </summary>
        private class MyAdapter : BaseAdapter<MaterialInfo>
        {
            #region Fields

            DisplayImageOptions options;
            /// <summary>
            /// One listener instance shared by every row of this adapter.
            /// </summary>
            IImageLoadingListener animateFirstListener = new MyImageLoadingListener();

            #endregion

            #region ctor

            public MyAdapter()
                : base()
            {
                // Thumbnails are also kept in the image loader's disc cache.
                options = new DisplayImageOptions.Builder().
                    CacheOnDisc(true).
                    Build();
            }

            #endregion

            #region Properties

            public Activity Context { get; set; }
            public List<MaterialInfo> DataSource { get; set; }
            public override MaterialInfo this[int position]
            {
                get { return DataSource[position]; }
            }
            public override int Count
            {
                get { return DataSource.Count; }
            }

            #endregion

            #region Methods

            public override long GetItemId(int position)
            {
                // Item ids are list positions, not material ids, so they shift when a row is
                // removed.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                // Recycled row views carry their ViewHolder in Tag, so the child lookups run only
                // when a row is first inflated.
                if (convertView == null)
                {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.MaterialListItem, parent, false);
                    holder = new ViewHolder();
                    holder.txtImage = convertView.FindViewById<ImageView>(Resource.Id.img);
                    holder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
                    holder.txtPrice = convertView.FindViewById<TextView>(Resource.Id.txtPrice);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }
                var model = DataSource[position];
                holder.txtName.Text = model.MaterialName;
                // Price with two decimals, then the measure name. Example: 12.5 shows as 12.50
                // followed by 元/ and the name.
                holder.txtPrice.Text = string.Format("{0:F2}元/{1}", model.MaterialDefaultPrice, model.MaterialDefaultMeasureName);
                // Loads the thumbnail URL into the row's image with the shared options and
                // listener.
                ImageLoader.Instance.DisplayImage(model.MaterialImgThumUrl, holder.txtImage, options, animateFirstListener);
                return convertView;
            }

            /// <summary>
            /// Used after a confirmed delete; it removes the entry by index and redraws in one
            /// step.
            /// </summary>
            public void RemoveView(int index)
            {
                DataSource.RemoveAt(index);
                NotifyDataSetChanged();
            }

            #endregion

            #region Models

            /// <summary>
            /// Derives from Java.Lang.Object so an instance can be stored in the Java-side
            /// View.Tag.
            /// </summary>
            private class ViewHolder : Java.Lang.Object
            {
                public ImageView txtImage;
                public TextView txtName;
                public TextView txtPrice;
            }

            #endregion
        }

        #endregion
    }
}
