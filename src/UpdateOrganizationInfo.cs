/*
 * Request and response shapes for updating an organization; the request adds an OrganizationInfo,
 * and the response returns a result with the organization data.
 */
using Android.Graphics;


namespace Canteen.Droid
{
	public class UpdateOrganizationInfo
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		public class Request : RequestModel
		{
			//请求的内容
			public OrganizationInfo Organization { get; set; }
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		public class Response
		{
			public ResultInfo Result { get; set; }
			public OrganizationInfo Data { get; set; }
		}
	}
}
