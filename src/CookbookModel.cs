/*
 * Plain data holder for one cookbook entry: a type code, name, checked flag and id.
 */
using System;
using Android.Graphics;

namespace Canteen.Droid
{
	public class CookbookModel
	{
		public int Type { get; set; }

		public string Name { get; set; }

		public bool Checked { get; set; }

		public int Id { get; set; }
	}
}
