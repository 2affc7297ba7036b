/*
 * Request and response shapes for changing a password: the request carries the user code, the old
 * password, the new one and its confirmation on top of the common request fields, and the response
 * holds only a result.
 */
using Android.Graphics;


namespace Canteen.Droid
{
	public class UpdatePasswordInfo
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		public class Request : RequestModel
		{
			//用户编码
			public string UserCode { get; set; }

			//原密码
			public string OldPassword { get; set; }

			//新密码
			public string NewPassword { get; set; }

			//确认新密码
			public string ConPassword { get; set; }
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		public class Response
		{
			public ResultInfo Result { get; set; }
		}
	}
}
