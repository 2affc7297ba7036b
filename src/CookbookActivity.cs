/*
 * Shows an organization's dishes in a paged list with pull-to-refresh, load-more, keyword search,
 * add, edit and long-press delete. One shared request object carries the organization id, page
 * size, page number and keyword into every GetMenu call, and RefreshCompleted appends each
 * returned page to the adapter's list. Add and edit open CookbookEditActivity with request codes 1
 * and 2, and OnActivityResult merges the returned JSON dish into the list without reloading.
 * Deletion runs from long press to confirmation dialog, then DelMenu, then RemoveCompleted, which
 * drops the row locally.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Com.Nostra13.Universalimageloader.Core;
using Android.Support.V4.Widget;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Canteen.Droid
{
	[Activity]
	public class CookbookActivity : FrameActivity
	{
		private EditText txtKeyword;

		private Android.App.AlertDialog alert;
		private Android.Views.View searchBar;
		private SwipeRefreshLayout refresher;
		private MyListView listview;
		/// <summary>
		/// Null until the first non-empty page arrives or a dish is added; RefreshCompleted and the
		/// add result create it on first need.
		/// </summary>
		private MyAdapter adapter;
		public CookbookService cookbookService = new CookbookService();
		/// <summary>
		/// Shared by Refresh, LoadMore and SearchClick, so the keyword and page number carry over
		/// between calls, while PageSize stays 10.
		/// </summary>
		GetMenuInfo.Request request;
		public CookbookActivity()
		{
			// Built in the constructor, so OrganizationId is read from Setting.User once, when the
			// activity object is created, not on each load.
			request = new GetMenuInfo.Request
			{
				OrganizationId = Setting.User.OrganizationId,
				PageSize = 10,
				PageNum = 1,
			};
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContent(Resource.Layout.Cookbook);
			Caption = "菜谱管理";

			Right.SetBackgroundResource(Resource.Drawable.Search);
			Right.Click += RightClick;

			txtKeyword = FindViewById<EditText>(Resource.Id.txtKeyword);
			searchBar = FindViewById(Resource.Id.searchBar);
			var btnSearch = FindViewById(Resource.Id.btnSearch);
			btnSearch.Click += SearchClick;

			refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
			refresher.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenLight, Android.Resource.Color.HoloOrangeLight, Android.Resource.Color.HoloRedLight);
			// A swipe calls the same Refresh used for the first load and for search, and
			// RefreshCompleted turns the spinner off again.
			refresher.Refresh += Refresh;

			listview = FindViewById<MyListView>(Resource.Id.listview);
			listview.ItemClick += ItemClick;
			listview.ItemLongClick += ItemLongClick;
			listview.LoadMore += LoadMore;

			var btnAdd = FindViewById(Resource.Id.btnAdd);
			btnAdd.Click += (s, e) =>
			{
				// Request code 1 marks an add, so OnActivityResult appends the returned dish.
				StartActivityForResult(new Intent(this, typeof(CookbookEditActivity)), 1);
				OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
			};

			// Loads page 1 as soon as every view and handler is wired.
			Refresh(null, EventArgs.Empty);
		}

		/// <summary>
		/// 搜索
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SearchClick(object sender, EventArgs e)
		{
			// The keyword is taken only here, so typing without pressing search leaves the request
			// unchanged; the search then restarts at page 1.
			request.MenuKeyword = txtKeyword.Text;
			Refresh(null, EventArgs.Empty);
		}

		/// <summary>
		/// 长按事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
		{
			// The Removed flag marks the row awaiting deletion. RemovedClick finds the row by this
			// flag, not by position, and hands that menu to RemoveCompleted with the answer.
			var model = adapter[e.Position];
			// Clearing every flag first keeps at most one row marked, so FirstOrDefault in
			// RemovedClick finds this one.
			adapter.DataSource.ForEach(m => m.Removed = false);
			model.Removed = true;
			alert = new Android.App.AlertDialog.Builder(this).SetTitle("提示").SetMessage("确定删除【"+ model.MenuName + "】吗？")
				.SetNegativeButton("确定", RemovedClick)
				.SetPositiveButton("取消", (s, e1)=> {
					// This button unmarks the row, so a later long press starts clean.
					model.Removed = false;
				})
				.Create();
			alert.Show();
		}

		/// <summary>
		/// 删除点击
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RemovedClick(object sender, DialogClickEventArgs e)
		{
			// The dialog's click arguments carry no list position, so the target is found through
			// the flag set in ItemLongClick.
			var model = adapter.DataSource.FirstOrDefault(m => m.Removed);
			Loading.Show();
			// MenuIdGroup takes the id as a string, and only this one id is sent.
			cookbookService.DelMenu(new DelMenuInfo.Request
			{
				OrganizationId = model.OrganizationId,
				MenuIdGroup = model.MenuId.ToString(),
			}, (ex, response) => RemoveCompleted(model, ex, response));
		}

		/// <summary>
		/// 删除成功
		/// </summary>
		/// <param name="e"></param>
		/// <param name="response"></param>
		private void RemoveCompleted(MenuInfo model, Exception e, DelMenuInfo.Response response)
		{
			Loading.Hide();
			if (null != e)
			{
				// Failure unmarks the row, so it is no longer treated as awaiting deletion.
				model.Removed = false;
				ShowToast(e.Message);
				return;
			}
			// A reply without an exception still needs ResultNum equal to Success; otherwise the
			// server's ResultDesc is shown.
			if (response.Result.ResultNum != (int)EnumResult.Success)
			{
				model.Removed = false;
				ShowToast(response.Result.ResultDesc);
				return;
			}
			// On success the row of that menu, if still listed (a refresh replaces the rows), is
			// removed locally, without reloading the list.
			var index = adapter.DataSource.FindIndex(m => m.MenuId == model.MenuId);
			if (index >= 0)
			{
				adapter.RemoveView(index);
			}
		}

		#region 页面间传值
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if(resultCode == Result.Ok)
			{
				switch (requestCode)
				{
					case 1:
						// The edit screen returns the saved dish as JSON under the key Model.
						var addModel = JsonConvert.DeserializeObject<MenuInfo>(data.GetStringExtra("Model"));
						// An add can arrive before any page was loaded, for example when the first
						// load came back empty, so the adapter is created here with an empty list.
						if (null == adapter)
						{
							listview.Adapter = adapter = new MyAdapter
							{
								Context = this,
								DataSource = new List<MenuInfo>(),
							};
						}
						adapter.DataSource.Add(addModel);
						adapter.NotifyDataSetChanged();
						// Scrolls to the end, where the new dish was appended.
						listview.SetSelection(adapter.Count - 1);
						break;
					case 2:
						var model = JsonConvert.DeserializeObject<MenuInfo>(data.GetStringExtra("Model"));
						// Code 2 is an edit. The edited dish replaces the row with the same
						// MenuId, if that row is still listed.
						var index = adapter.DataSource.FindIndex(m => m.MenuId == model.MenuId);
						if (index >= 0)
						{
							adapter.DataSource[index] = model;
						}
						adapter.NotifyDataSetChanged();
						break;
				}
			}
		}
		#endregion

		#region ListView
		/// <summary>
		/// Item点击
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var model = adapter[e.Position];
			var intent = new Intent(this, typeof(CookbookEditActivity));
			intent.PutExtra("Model", JsonConvert.SerializeObject(model));
			// The dish travels as JSON under Model, and request code 2 tells OnActivityResult to
			// replace the row instead of appending.
			StartActivityForResult(intent, 2);
			OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
		}

		/// <summary>
		/// 搜索
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RightClick(object sender, EventArgs e)
		{
			// Toggles the bar. Hiding it clears the keyword without reloading, so the rows on
			// screen keep the old filter, while the next refresh or load-more request carries no
			// keyword.
			searchBar.Visibility = searchBar.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
			if(searchBar.Visibility == ViewStates.Gone)
			{
				request.MenuKeyword = string.Empty;
			}
		}

		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Refresh(object sender, EventArgs e)
		{
			// Clears the existing rows and restarts at page 1.
			if(null != adapter && null != adapter.DataSource)
			{
				adapter.DataSource.Clear();
				adapter.NotifyDataSetChanged();
			}
			// Resetting to 1 makes RefreshCompleted treat an empty reply as no data at all rather
			// than as no more data.
			request.PageNum = 1;
			Loading.Show();
			cookbookService.GetMenu(request, RefreshCompleted);
		}

		/// <summary>
		/// 翻页
		/// </summary>
		private void LoadMore()
		{
			// The page number advances before the call; a failed load-more rolls it back.
			request.PageNum += 1;
			Loading.Show();
			cookbookService.GetMenu(request, RefreshCompleted);
		}

		/// <summary>
		/// 刷新完成
		/// </summary>
		/// <param name="e"></param>
		/// <param name="response"></param>
		private void RefreshCompleted(Exception e, GetMenuInfo.Response response)
		{
			// The spinner is only on after a swipe; loads from OnCreate, search or load-more skip
			// this.
			if (refresher.Refreshing)
			{
				refresher.Refreshing = false;
			}
			Loading.Hide();
			if (null != e)
			{
				// Example: LoadMore moved PageNum from 2 to 3, and an error brings it back to 2,
				// so the next load-more asks for page 3 again. Page 1 is never decremented.
				if (request.PageNum > 1) request.PageNum--;
				ShowToast(e.Message);
				return;
			}
			if (response.Result.ResultNum != (int)EnumResult.Success)
			{
				if (request.PageNum > 1) request.PageNum--;
				ShowToast(response.Result.ResultDesc);
				return;
			}
			// A PageNum above 1 means load-more reached the end; at 1 the list is simply empty.
			if (null == response.Data || response.Data.Count <= 0)
			{
				if (request.PageNum > 1)
				{
					ShowToast("没有更多的数据");
				}
				else
				{
					ShowToast("暂无数据");
				}
				return;
			}
			if (null == adapter)
			{
				// The first page's list becomes the adapter's DataSource itself, so later pages,
				// adds and removals all change that same list.
				listview.Adapter = adapter = new MyAdapter
				{
					Context = this,
					DataSource = response.Data,
				};
			}
			else
			{
				// Later pages append here; after Refresh cleared the list, page 1 lands in the
				// emptied list.
				adapter.DataSource.AddRange(response.Data);
				adapter.NotifyDataSetChanged();
			}
		}
		#endregion

		/// <summary>
		/// ListView的Adapter
		/// </summary>
		class MyAdapter : BaseAdapter<MenuInfo>
		{
			#region Construct
			/// <summary>
			/// The image options are built once per adapter, so every GetView call shares one
			/// disk-cached configuration.
			/// </summary>
			public MyAdapter()
			{
				options = new DisplayImageOptions.Builder()
					.CacheOnDisc(true)
					.Build();
			}
			#endregion

			#region Properties
			public Activity Context { get; set; }

			public override MenuInfo this[int position]
			{
				get { return DataSource[position]; }
			}

			public override int Count
			{
				get { return DataSource.Count; }
			}

			public override long GetItemId(int position)
			{
				// Ids are positions, so they shift when RemoveView takes out an earlier row.
				return position;
			}

			public List<MenuInfo> DataSource { get; set; }
			#endregion

			#region Private
			private DisplayImageOptions options;
			private IImageLoadingListener animateFirstListener = new MyImageLoadingListener();
			#endregion

			#region Methods
			/// <summary>
			/// GetView
			/// </summary>
			/// <param name="position"></param>
			/// <param name="convertView"></param>
			/// <param name="parent"></param>
			/// <returns></returns>
			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				ViewHolder holder;
				// Child views are inflated and looked up only for new rows; recycled rows reuse
				// the holder stored in Tag.
				if (null == convertView)
				{
					convertView = Context.LayoutInflater.Inflate(Resource.Layout.Cookbook_Item, parent, false);
					holder = new ViewHolder();
					holder.txtType = convertView.FindViewById(Resource.Id.txtType);
					holder.txtImage = convertView.FindViewById<ImageView>(Resource.Id.txtImage);
					holder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
					holder.txtPrice = convertView.FindViewById<TextView>(Resource.Id.txtPrice);
					convertView.Tag = holder;
				}
				else
				{
					holder = (ViewHolder)convertView.Tag;
				}
				var model = DataSource[position];
				holder.txtName.Text = model.MenuName;
				// The price view shows the dish's material names joined by commas; for example,
				// items A and B give "A,B".
				holder.txtPrice.Text = string.Join(",", model.Items.Select(m=>m.MaterialName));
				// Loads the thumbnail into the recycled ImageView, with the same options and
				// listener for every row.
				ImageLoader.Instance.DisplayImage(model.MenuImgThumUrl, holder.txtImage, options, animateFirstListener);
				// Other type codes clear the background, so a recycled row drops the color it had
				// before.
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
				// Removes by index and redraws; the caller finds the index by MenuId.
				DataSource.RemoveAt(position);
				NotifyDataSetChanged();
			}
			#endregion

			#region Private
			/// <summary>
			/// 布局
			/// </summary>
			private class ViewHolder : Java.Lang.Object
			{
				/// <summary>
				/// A plain View, because only its background color is ever set.
				/// </summary>
				public View txtType;
				public ImageView txtImage;
				public TextView txtName;
				public TextView txtPrice;
			}
			#endregion

		}

	}
}
