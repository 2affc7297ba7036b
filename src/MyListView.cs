/*
 * List view that raises LoadMore when the user stops scrolling on the last row after the item
 * count has grown. OnScroll arms a flag when the adapter reports more items than before,
 * OnScrollStateChanged fires the event once the list is idle at the bottom, and HandleDataChanged
 * lowers the baseline count so that newly appended rows re-arm the flag. Each constructor
 * registers the view as its own scroll listener.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Canteen.Droid
{
	public class MyListView : ListView, AbsListView.IOnScrollListener
	{
		public event Action LoadMore;

		/// <summary>
		/// Set when the total item count grows and cleared once the list reaches the bottom, so
		/// LoadMore fires at most once per growth.
		/// </summary>
		private bool Scrolled;

		/// <summary>
		/// Baseline item count that OnScroll compares against.
		/// </summary>
		private int count;

		////////////////////////////////////////////////////////////////////////////////////////////////
		public MyListView(Context context) : base(context)
		{
			SetOnScrollListener(this);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////

		public MyListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			SetOnScrollListener(this);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public MyListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			SetOnScrollListener(this);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			// Example: count 0 and the first layout reports 20 items, so Scrolled becomes true and
			// count becomes 20.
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
				// LastVisiblePosition is zero-based, so with 20 rows the bottom is reached when it
				// equals 19.
				if (LastVisiblePosition + 1 == Count)
				{
					if (LoadMore != null)
					{
						LoadMore();
					}

					// Cleared even with no subscriber, so the next LoadMore needs the item count
					// to grow again first.
					Scrolled = false;
				}
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		protected override void HandleDataChanged()
		{
			base.HandleDataChanged();

			// After an append from 20 to 40 rows with row 19 last visible, count drops to 20, so
			// the next OnScroll sees 40 > 20 and re-arms.
			count = LastVisiblePosition + 1;
		}
	}

}
