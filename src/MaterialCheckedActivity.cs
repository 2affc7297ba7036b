/*
 * Lets the user pick materials from the paged material list and return them to the caller. Pages
 * load through MaterialService with one reused request, as on the material list page, but tapping
 * a row toggles its Checked flag instead of opening an editor. Materials the caller already picked
 * arrive as a comma-separated Ids extra. The adapter takes those ids when the first non-empty page
 * arrives and turns each into a check mark as its row is drawn. CompleteClick collects the checked
 * rows plus any ids not yet drawn and returns them as JSON under Models with Result.Ok.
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
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Support.V4.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity]
    public class MaterialCheckedActivity : FrameActivity
    {
        #region Fields

        private View searchBar;
        private SwipeRefreshLayout refresher;
        private MyListView listview;
        private MyAdapter adapter;
        /// <summary>
        /// Shared by Refresh and LoadMore. Nothing on this page sets a keyword on it.
        /// </summary>
        private GetMaterialInfo.Request request;

        #endregion

        #region Contract

        public MaterialService materialService = new MaterialService();

        #endregion

        #region ctor

        public MaterialCheckedActivity()
        {
            // Pages of 10 for the signed-in user's organization, starting at page 1.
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

            SetContent(Resource.Layout.MaterialCheckedPage);

            Caption = "选择原料";
            Right.SetBackgroundResource(Resource.Drawable.search);
            Right.Click += RightClick;
            searchBar = FindViewById(Resource.Id.searchBar);

            refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
            refresher.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenLight,
                Android.Resource.Color.HoloOrangeLight, Android.Resource.Color.HoloRedLight);
            refresher.Refresh += Refresh;

            listview = FindViewById<MyListView>(Resource.Id.listview);
            listview.ItemClick += ItemClick;
            listview.LoadMore += LoadMore;

            var backView = FindViewById(Resource.Id.btnUp);
            // The back button uses the same OnLeft handler that CompleteClick falls back to when
            // nothing is loaded.
            backView.Click += OnLeft;

            var completeView = FindViewById(Resource.Id.completeView);
            completeView.Click += CompleteClick;

            // Fetches page 1 right away. The adapter, and with it the preselected ids, comes only
            // from the first non-empty reply.
            Refresh(null, EventArgs.Empty);
        }

        #endregion

        #region Methods

        private void LoadMore()
        {
            // Raised before the call and lowered by RefreshCompleted if the call fails; an empty
            // page keeps the raised number.
            request.PageNum++;
            Loading.Show();
            materialService.GetMaterial(request, RefreshCompleted);
        }

        private void Refresh(object sender, EventArgs e)
        {
            // Keeps the adapter and its remaining Ids. The cleared rows take their Checked flags
            // with them, and reloaded rows start unchecked unless their id is still in Ids.
            if (adapter != null && adapter.DataSource != null)
            {
                adapter.DataSource.Clear();
                adapter.NotifyDataSetChanged();
            }

            request.PageNum = 1;
            Loading.Show();
            materialService.GetMaterial(request, RefreshCompleted);
        }

        private void RefreshCompleted(Exception e, GetMaterialInfo.Response response)
        {
            // Same result handling as the material list. A failed fetch rolls a page above 1 back;
            // an empty page keeps PageNum and only shows a message.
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
                {
                    // Example: an Ids extra of 3,,7 splits into 3, an empty string and 7. The
                    // empty entry is dropped, leaving 3 and 7.
                    var oldIds = Intent.GetStringExtra("Ids");
                    // Ids are read only once, when the first non-empty page creates the adapter.
                    listview.Adapter = adapter = new MyAdapter()
                    {
                        Context = this,
                        DataSource = response.Data,
                        Ids = oldIds.Split(',').Where(m=>m!=string.Empty).ToList()
                    };
                }
                else
                {
                    adapter.DataSource.AddRange(response.Data);
                    adapter.NotifyDataSetChanged();
                }
            }
        }

        private void CompleteClick(object sender, EventArgs e)
        {
            // With nothing loaded (the first page not come yet, failed or empty) it closes like
            // the close button, so the caller keeps the materials it had.
            if (adapter == null)
            {
                OnLeft(sender, e);
                return;
            }
            // A chosen material whose row was never drawn still has its id in Ids.
            var models = adapter.DataSource.Where(m => m.Checked || adapter.Ids.Any(id => int.Parse(id) == m.MaterialId));

            Intent intent = new Intent();
            // Every extra the caller sent is copied into the result, so it comes back alongside
            // Models.
            if (Intent.Extras != null)
                intent.PutExtras(Intent.Extras);
            // The LINQ query runs here during serialization, so the JSON reflects the Checked
            // flags and Ids as they are at the moment of the tap.
            intent.PutExtra("Models", JsonConvert.SerializeObject(models));
            SetResult(Result.Ok, intent);
            Finish();
            FinishAnimation();
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Toggles the tapped row. A row preselected through Ids was marked Checked when it was
            // drawn, so tapping it unchecks it.
            var model = adapter.DataSource[e.Position];
            model.Checked = !model.Checked;
            adapter.NotifyDataSetChanged();
        }

        private void RightClick(object sender, EventArgs e)
        {
            // Only shows or hides the bar; this page never sends a keyword.
            searchBar.Visibility = searchBar.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
        }

        #endregion

        #region Models

        /// <summary>
        /// Same binding as the material list adapter, plus a check mark driven by each model's
        /// Checked flag. It also holds the preselected Ids, which are used up as rows are drawn.
        /// </summary>
        private class MyAdapter : BaseAdapter<MaterialInfo>
        {
            #region Fields

            DisplayImageOptions options;
            IImageLoadingListener animateFirstListener = new MyImageLoadingListener();

            #endregion

            #region ctor

            public MyAdapter()
                : base()
            {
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
            /// <summary>
            /// Preselected material ids not yet matched, as strings. GetView removes each one when
            /// it marks its row, and CompleteClick includes loaded rows whose ids are still here.
            /// </summary>
            public List<string> Ids { get; set; }

            #endregion

            #region Methods

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                if (convertView == null)
                {
                    convertView = Context.LayoutInflater.Inflate(Resource.Layout.MaterialCheckedListItem, parent, false);
                    holder = new ViewHolder();
                    holder.txtImage = convertView.FindViewById<ImageView>(Resource.Id.img);
                    holder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
                    holder.txtPrice = convertView.FindViewById<TextView>(Resource.Id.txtPrice);
                    holder.txtChecked = convertView.FindViewById(Resource.Id.imgChecked);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }
                var model = DataSource[position];

                // Each id is used only once. The first time its row is drawn, the model is marked
                // and the id removed, so a later tap that unchecks the row is not undone when the
                // row redraws.
                if (Ids != null)
                {
                    // Each id string is parsed as an integer and compared with MaterialId.
                    var id = Ids.FirstOrDefault(m => int.Parse(m) == model.MaterialId);
                    if (id != null)
                    {
                        model.Checked = true;
                        Ids.Remove(id);
                    }
                }

                holder.txtName.Text = model.MaterialName;
                // Example: a price of 8 shows as 8.00 followed by fixed unit text, where the list
                // page uses the measure name instead.
                holder.txtPrice.Text = string.Format("{0}元公斤", model.MaterialDefaultPrice.ToString("F2"));
                // Set on every bind because views are recycled across rows; Selected drives how
                // the check mark looks.
                holder.txtChecked.Selected = model.Checked;
                ImageLoader.Instance.DisplayImage(model.MaterialImgThumUrl, holder.txtImage, options, animateFirstListener);
                return convertView;
            }

            #endregion

            #region Models

            private class ViewHolder : Java.Lang.Object
            {
                public ImageView txtImage;
                public TextView txtName;
                public TextView txtPrice;
                public View txtChecked { get; set; }
            }

            #endregion
        }

        #endregion
    }
}
