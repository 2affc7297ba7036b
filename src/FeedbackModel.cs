/*
 * Plain data holder for one feedback item: caption, content, date and whether it was replied to.
 */
using System;
using Android.Graphics;

namespace Canteen.Droid
{
	public class FeedbackModel
	{
		public string Caption { get; set; }

		public string Content { get; set; }

		public DateTime Date { get; set; }

		public bool Replyed { get; set; }
	}
}
