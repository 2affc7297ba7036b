/*
 * Request and response shapes for editing a user's profile: name, phone numbers, email, gender
 * code and avatar image are sent with the common request fields. The response returns a result
 * together with the user's information.
 */
using Android.Graphics;

namespace Canteen.Droid
{
	public class UpdateProfileInfo
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		public class Request : RequestModel
		{
			//用户姓名
			public string UserName { get; set; }

			//固定电话
			public string UserTel { get; set; }

			//手机号
			public string UserMobile { get; set; }

			//电子邮件
			public string UserEmail { get; set; }

			//性别编码
			public string GenderCode { get; set; }

			//用户头像 只上传缩略图
			public UploadImageInfo UserImg { get; set; }

		}

		///////////////////////////////////////////////////////////////////////////////////////////
		public class Response
		{
			public ResultInfo Result { get; set; }

			//用户信息
			public UserInfo User { get; set; }
		}
	}
}
