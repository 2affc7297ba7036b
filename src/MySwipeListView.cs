/*
 * Swipe-enabled list view with the same load-more behavior as MyListView: OnScroll arms a flag
 * when the item count grows, OnScrollStateChanged raises LoadMore once the list is idle on its
 * last row, and HandleDataChanged lowers the baseline so appended rows re-arm it. Every scroll
 * callback also closes any rows that were swiped open. Each constructor registers the view as its
 * own scroll listener.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Widget;
using FortySevenDeg.SwipeListView;

namespace Canteen.Droid
{
	public class MySwipeListView : SwipeListView, AbsListView.IOnScrollListener
	{
		public event Action LoadMore;

		private bool Scrolled;

		private int count;

		////////////////////////////////////////////////////////////////////////////////////////////////
		public MySwipeListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			SetOnScrollListener(this);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		protected MySwipeListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			SetOnScrollListener(this);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public MySwipeListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			SetOnScrollListener(this);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			// Runs on every scroll callback, before the count check, so an open row closes as soon
			// as the list moves.
			CloseOpenedItems();

			// Arms loading only when the adapter reports more rows than the stored baseline, e.g.
			// 20 rows against a baseline of 0.
			if (totalItemCount > count)
			{
				Scrolled = true;

				count = totalItemCount;
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
		{
			if (Scrolled && scrollState == ScrollState.Idle)
			{
				// The bottom is reached when the zero-based last visible position plus one equals
				// the row count, e.g. 19 + 1 == 20.
				if (LastVisiblePosition + 1 == Count)
				{
					if (LoadMore != null)
					{
						LoadMore();
					}

					// Disarmed after reaching the bottom whether or not anyone handled LoadMore.
					Scrolled = false;
				}
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		protected override void HandleDataChanged()
		{
			base.HandleDataChanged();

			// Resets the baseline to the rows up to the last visible one, so the larger total
			// after an append re-arms loading.
			count = LastVisiblePosition + 1;
		}
	}
}
