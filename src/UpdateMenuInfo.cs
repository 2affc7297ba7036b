/*
 * Request and response shapes for updating a menu; the request adds a MenuInfo to the common
 * request fields, and the response returns a result with the menu data.
 */
using Android.Graphics;

namespace Canteen.Droid
{
	public class UpdateMenuInfo
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		public class Request : RequestModel
		{
			//请求的内容
			public MenuInfo Menu { get; set; }
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		public class Response
		{
			public ResultInfo Result { get; set; }
			public MenuInfo Data { get; set; }
		}
	}
}
