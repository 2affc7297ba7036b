/*
 * Request and response shapes for login: user code and password go out, and a result plus the
 * user's information come back.
 */
using Android.Graphics;


namespace Canteen.Droid
{
	public class VerifyLoginInfo
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		public class Request : RequestModel
		{
			//用户编号
			public string UserCode { get; set; }

			//用户口令
			public string UserPassword { get; set; }

		}

		///////////////////////////////////////////////////////////////////////////////////////////
		public class Response
		{
			public ResultInfo Result { get; set; }

			public UserInfo User { get; set; }
		}
	}
}
