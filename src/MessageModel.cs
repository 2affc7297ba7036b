/*
 * Data holder for one message: caption, content text and date.
 */
using System;
using Android.Graphics;

namespace Canteen.Droid
{
	public class MessageModel
	{
		public string Caption { get; set; }

		public string Content { get; set; }

		public DateTime Date { get; set; }
	}
}
