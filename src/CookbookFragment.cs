/*
 * Shows the organization's menus in a paged, swipe-to-delete list and keeps that list in step with
 * the server and the edit screen. One GetMenuInfo.Request is built in OnCreate and reused. Refresh
 * clears the rows and sets its PageNum to 1, LoadMore raises it, and both hand the answer to
 * RefreshCompleted, which appends the rows. A swipe sends a delete, and RemoveCompleted drops the
 * row only once the server agrees. CookbookEditActivity is started with request code 1 to add and
 * 2 to edit, and OnActivityResult folds the returned menu into the same list the adapter draws.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using FortySevenDeg.SwipeListView;
using Android.Content;
using System.Collections.Generic;
using Com.Nostra13.Universalimageloader.Core;
using Android.Graphics;
using Com.Nostra13.Universalimageloader.Core.Listener;
using Android.Support.V4.Widget;
using System.Linq;
using Newtonsoft.Json;
using Android.Support.V4.View;
using Android.Runtime;
using Android.App;

namespace Canteen.Droid 
{
	public class CookbookFragment : FrameFragment 
	{
		View searchBar;
		SwipeRefreshLayout refresher;
		MySwipeListView listview;
		MyAdapter adapter;
		/// <summary>
		/// Shared paging state for every GetMenu call. PageNum is the page last asked for, and
		/// RefreshCompleted lowers it again when a later page fails.
		/// </summary>
		GetMenuInfo.Request request;

		public CookbookService cookbookService=new CookbookService ();
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// OrganizationId is read from Setting.User once, when the fragment is created, and is
			// not refreshed afterwards.
			request = new GetMenuInfo.Request () {
				OrganizationId = Setting.User.OrganizationId, 
				PageSize = 10, 
				PageNum = 1 
			};
		}

		protected override void OnAttachToMain (MainActivity activity)
		{

		}

		protected override void InitializeComponent ()
		{
			SetContent (Resource.Layout.CookbookFragment);

			Caption = "菜谱管理";
			this.Right.SetBackgroundResource (Resource.Drawable.TitleBarSearch);
			// The right title button only shows or hides the search bar; no search request is sent
			// from here.
			this.Right.Click += RightClick;

			searchBar = FindViewById (Resource.Id.SearchBar);

			refresher = FindViewById<SwipeRefreshLayout> (Resource.Id.Refresher);
			refresher.SetColorSchemeResources (Android.Resource.Color.HoloBlueBright,
				Android.Resource.Color.HoloGreenLight,
				Android.Resource.Color.HoloOrangeLight,
				Android.Resource.Color.HoloRedLight);

			refresher.Refresh += Refresh;

			listview = FindViewById<MySwipeListView> (Resource.Id.List);
			listview.FrontViewClicked += ItemClick;
			listview.LoadMore += LoadMore;
			listview.Dismissed += Dismissed;

			var btnAdd = this.FindViewById (Resource.Id.Add);
			btnAdd.Click += (sender, e) => {
				// Request code 1 routes the result to the add branch of OnActivityResult.
				this.StartActivityForResult (new Intent(Activity,typeof(CookbookEditActivity)), 1);
				this.Activity.OverridePendingTransition (Resource.Animation.SlideInRight, Resource.Animation.SlideOutLeft);
			};
			// Loads the first page as soon as the views are wired, through the same path as
			// pull-to-refresh.
			Refresh (null, EventArgs.Empty);
		}
		
		/// <summary>
		/// Each swiped row is flagged Removed before its delete request goes out, and its menu is
		/// handed to RemoveCompleted with the answer, so answers may come in any order.
		/// </summary>
		void Dismissed (object sender, SwipeListViewDismissedEventArgs e)
		{
			// ReverseSortedPositions lists indices highest first. No row is removed in this loop,
			// so every index still points at the row that was swiped.
			foreach (var position in e.ReverseSortedPositions) {
				var model = adapter [position];			
				{
					model.Removed = true;
					MyActivity.Loading.Show ();

				cookbookService.DelMenu (new DelMenuInfo.Request{ OrganizationId = model.OrganizationId, MenuIdGroup = model.MenuId.ToString () }, (ex, response) => RemoveCompleted (model, ex, response));
				}

			}
		}

		/// <summary>
		/// Callback for DelMenu. On an exception or a ResultNum other than 1, the flag is cleared
		/// and the row stays. Otherwise the row of that menu, if still listed, is removed.
		/// </summary>
		void RemoveCompleted (MenuInfo model, Exception e, DelMenuInfo.Response response)
		{
			MyActivity.Loading.Hide ();
			if (e != null) {
				model.Removed = false;
				ShowToast (e.Message);
				return;
			}

			if (response.Result.ResultNum != (int)EnumResult.Success) {
				model.Removed = false;
				ShowToast (response.Result.ResultDesc);
				return;
			}

			// The index is looked up again here by MenuId rather than reused from the swipe,
			// because positions shift, and a refresh replaces the rows, while the request is pending.
			var position = adapter.DataSource.FindIndex (m => m.MenuId == model.MenuId);
			if (position >= 0)
				adapter.RemoveView (position);
		}

		public override void OnActivityResult (int requestCode, Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if ((int)resultCode == ActivityClosedResult) {
				switch (requestCode) {
				case 1:
					// An added menu comes back as JSON. The adapter is created here if no page has
					// loaded yet, for example when the first load was empty or failed. The list
					// then scrolls to the new last row.
					var add = JsonConvert.DeserializeObject<MenuInfo> (data.GetStringExtra ("Model"));
					if (adapter == null) {
						adapter = new MyAdapter { Context = this.Activity, DataSource = new List<MenuInfo> () };
						listview.Adapter = adapter;
					}
					adapter.DataSource.Add (add);
					adapter.NotifyDataSetChanged ();
					listview.SetSelection (adapter.Count - 1);

					break;
				case 2:
					var edit = JsonConvert.DeserializeObject<MenuInfo> (data.GetStringExtra ("Model"));
					// FindIndex returns -1 when the MenuId is gone, for example after a refresh;
					// then there is no row to replace.
					var index = adapter.DataSource.FindIndex (m => m.MenuId == edit.MenuId);
					if (index >= 0)
						adapter.DataSource [index] = edit;
					adapter.NotifyDataSetChanged ();
					break;
				}
			}
		}

		void ItemClick (object sender, SwipeListViewClickedEventArgs e)
		{
			var item = adapter [e.Position];
			var intent = new Intent (Activity, typeof(CookbookEditActivity));

			intent.PutExtra ("Model", JsonConvert.SerializeObject (item));
			StartActivityForResult (intent, 2);
			this.Activity.OverridePendingTransition (Resource.Animation.SlideInRight, Resource.Animation.SlideOutLeft);
		}

		void RightClick (object sender, EventArgs e)
		{
			searchBar.Visibility = searchBar.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
		}

		void Refresh (object sender, EventArgs e)
		{
			// Old rows are dropped before the request goes out, so the AddRange in
			// RefreshCompleted starts from an empty list.
			if (adapter != null && adapter.DataSource != null) {
				adapter.DataSource.Clear ();
				adapter.NotifyDataSetChanged ();
			}
			
			request.PageNum = 1;
			MyActivity.Loading.Show ();
			cookbookService.GetMenu (request, RefreshCompleted);
		}

		void LoadMore ()
		{
			// PageNum is raised before the call; RefreshCompleted lowers it again if the call
			// fails.
			request.PageNum++;
			MyActivity.Loading.Show ();
			cookbookService.GetMenu (request, RefreshCompleted);
		}

		void RefreshCompleted (Exception e, GetMenuInfo.Response response)
		{
			// Stops the pull-to-refresh spinner whichever call finished, load-more included.
			if (refresher.Refreshing)
				refresher.Refreshing = false;
			
			MyActivity.Loading.Hide ();
			// A failed load-more rolls the page back, so the next one asks for it again.
			if (e != null) {
				if (request.PageNum > 1) request.PageNum--;
				ShowToast (e.Message);
				return;
			}

			if (response.Result.ResultNum != (int)EnumResult.Success) {
				if (request.PageNum > 1) request.PageNum--;
				ShowToast (response.Result.ResultDesc);
				return;
			}

			// An empty page is not treated as a failure, so PageNum is kept. After LoadMore moves
			// to page 3 and gets nothing, the next LoadMore asks for page 4. A page above 1 gets
			// the end-of-list message; page 1 gets the no-data message.
			if (response.Data == null || response.Data.Count <= 0) {
				if (request.PageNum > 1)
					ShowToast ("没有更多的数据");
				else
					ShowToast ("暂无数据");
				return;
			}

			// The first non-empty answer becomes the adapter's list itself, and later pages are
			// appended to that same list.
			if (adapter == null) {
				adapter = new MyAdapter {
					Context = this.Activity,
					DataSource = response.Data
				};
				listview.Adapter = adapter;
			} else {
				adapter.DataSource.AddRange (response.Data);
				adapter.NotifyDataSetChanged ();
			}
		}

		class MyAdapter : BaseAdapter<MenuInfo>
		{
			public Activity Context { get; set; }

			public List<MenuInfo> DataSource { get; set; }

			#region implemented abstract members of BaseAdapter
			DisplayImageOptions options;
			IImageLoadingListener animateFirstListener = new MyImageLoadingListener ();

			public MyAdapter ()
			{
				options = new DisplayImageOptions.Builder ()
					.CacheOnDisc (true)
					.Build ();
			}

			public override MenuInfo this [int position] {
				get{ return DataSource [position]; }
			}

			public override int Count {
				get{ return this.DataSource.Count; }
			}

			public override long GetItemId (int position)
			{
				// Ids are positions, so they shift whenever RemoveView takes out a row above.
				return position;
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				ViewHolder holder;
				// Holder pattern: the child views are looked up once per inflated row and kept in
				// Tag. Reused rows take the cached holder, and every row is passed to the swipe
				// list's Recycle before it is filled.
				if (convertView == null) {
					convertView = Context.LayoutInflater.Inflate (Resource.Layout.CookbookItem, parent, false);
					holder = new ViewHolder ();
					holder.txtType = convertView.FindViewById (Resource.Id.Type);
					holder.txtImage = convertView.FindViewById<ImageView> (Resource.Id.Image);
					holder.txtName = convertView.FindViewById<TextView> (Resource.Id.Name);
					holder.txtPrice = convertView.FindViewById<TextView> (Resource.Id.Price);
					convertView.Tag = holder;
				} else {
					holder = (ViewHolder)convertView.Tag;
				}
				((SwipeListView)parent).Recycle (convertView, position);

				var item = this.DataSource [position];
				holder.txtName.Text = item.MenuName;
				// The price field shows the menu's material names joined by commas, for example
				// "egg,tomato".
				holder.txtPrice.Text = string.Join (",", item.Items.Select (m => m.MaterialName));
				ImageLoader.Instance.DisplayImage (item.MenuImgThumUrl, holder.txtImage, options, animateFirstListener);
				// Unknown type codes clear the background, so a recycled view drops the colour
				// from its previous row.
				switch (item.MenuTypeCode)
				{
				case "Meat":
					holder.txtType.SetBackgroundColor (Color.Rgb (255,114,97));
					break;
				case "Vegetable":
					holder.txtType.SetBackgroundColor (Color.Rgb (51,204,153));
					break;
				case "Staple":
					holder.txtType.SetBackgroundColor (Color.Rgb (255,190,96));
					break;
				case "Soup":
					holder.txtType.SetBackgroundColor (Color.Rgb (74,177,194));
					break;
				default:
					holder.txtType.SetBackgroundResource (0);
					break;
				}
					
				return convertView;
			}
			#endregion

			public void RemoveView (int position)
			{
				// Removes by index and redraws. The caller must pass a current index, which
				// RemoveCompleted finds by MenuId.
				DataSource.RemoveAt (position);
				NotifyDataSetChanged ();
			}

			/// <summary>
			/// Derives from Java.Lang.Object because View.Tag holds only Java objects.
			/// </summary>
			private class ViewHolder : Java.Lang.Object
			{
				public View txtType;
				public ImageView txtImage;
				public TextView txtName;
				public TextView txtPrice;
			}
		}
	}
}
