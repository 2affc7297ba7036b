/*
 * Shows one level of the knowledge library as a list. With no WebCategoryId extra it asks
 * LibraryService for the top-level categories; otherwise it asks for that category's articles.
 * Both service callbacks go through Bind, which fills the list or shows a toast, so at most one of
 * categories and articles is ever set on an instance. ItemClick picks the next screen from
 * whichever of them is set and passes the row's name on as Caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Canteen.Droid {
    /// <summary>
    /// Lists the knowledge categories; a category reopens this screen with its WebCategoryId to
    /// list its articles, and an article opens in MessageViewActivity.
    /// </summary>
    [Activity]
    public class LibraryTypeActivity : FrameActivity {
        ListView listview;
        LibraryService libraryService = new LibraryService();
        List<KnowledgeCategoryInfo> categories;
        List<KnowledgeInfo> articles;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.ListView);
            Caption = Intent.GetStringExtra("Caption") ?? "知识库";
            listview = FindViewById<ListView>(Resource.Id.MainListView);
            listview.ItemClick += ItemClick;

            // 0 is both the default for a missing extra and the ParentCategoryId of the root, so
            // the first screen lists the top-level categories.
            var categoryId = Intent.GetIntExtra("WebCategoryId", 0);
            Loading.Show();
            if (categoryId == 0) {
                // response is read null-conditionally because it may be null when e is set; Bind
                // checks e before it reads result.
                libraryService.GetKwCategory(new GetKwCategoryInfo.Request { ParentCategoryId = 0 },
                    (e, response) => categories = Bind(e, response?.Result, response?.Data, m => m.WebCategoryName));
            } else {
                libraryService.GetKw(new GetKwInfo.Request { WebCategoryId = categoryId },
                    (e, response) => articles = Bind(e, response?.Result, response?.Data, m => m.WebContentName));
            }
        }

        /// <summary>
        /// Shows the rows and returns them, or shows why there are none and returns null.
        /// </summary>
        private List<T> Bind<T>(Exception e, ResultInfo result, List<T> data, Func<T, string> caption) {
            // Hidden first so that every path, failures included, ends the indicator shown in
            // OnCreate.
            Loading.Hide();
            if (e != null) {
                ShowToast(e.Message);
                return null;
            }
            if (result.ResultNum != (int)EnumResult.Success) {
                ShowToast(result.ResultDesc);
                return null;
            }
            if (data == null || data.Count <= 0) {
                ShowToast("暂无数据");
                return null;
            }
            // Each row shows only the caption chosen by the caller, and row positions equal
            // indexes in data, which ItemClick relies on when it indexes the returned list.
            listview.Adapter = new SimpleAdapter { Context = this, DataSource = data.Select(m => new SimpleModel { Caption = caption(m) }).ToList() };
            return data;
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
            Intent intent;
            // categories is non-null only on a category screen whose load succeeded; otherwise the
            // tapped row is an article.
            if (categories != null) {
                intent = new Intent(this, typeof(LibraryTypeActivity));
                intent.PutExtra("WebCategoryId", categories[e.Position].WebCategoryId);
                intent.PutExtra("Caption", categories[e.Position].WebCategoryName);
            } else {
                intent = new Intent(this, typeof(MessageViewActivity));
                intent.PutExtra("Caption", articles[e.Position].WebContentName);
                intent.PutExtra("Content", articles[e.Position].WebContentHtml);
            }
            StartActivity(intent);
        }
    }
}
