namespace Canteen.Droid
{
	/// <summary>
	/// Logged-in user with role, organization, location and profile fields as returned by the
	/// server.
	/// </summary>
	public class UserInfo
	{
		//用户角色标识
		public int RoleId { get; set; }

		//用户角色编码
		public string RoleCode { get; set; }

		//用户角色名称
		public string RoleName { get; set; }

		//权限编码
		public string AuthCode { get; set; }

		//组织类型标识
		public int OrganizationTypeId { get; set; }

		//组织类型编码
		public string OrganizationTypeCode { get; set; }

		//组织类型名称
		public string OrganizationTypeName { get; set; }

		//组织标识
		public int OrganizationId { get; set; }

		//组织编码
		public string OrganizationCode { get; set; }

		//组织名称
		public string OrganizationName { get; set; }

		//在校生人数
		public int OrganizationStudents { get; set; }

		//食堂所在的省份编码
		public string OrganizationProvinceCode { get; set; }

		//食堂所在的省份名称
		public string OrganizationProvinceName { get; set; }

		//食堂所在的城市编码
		public string OrganizationCityCode { get; set; }

		//食堂所在的城市名称
		public string OrganizationCityName { get; set; }

		//食堂所在的区县编码
		public string OrganizationAreaCode { get; set; }

		//食堂所在的区县名称
		public string OrganizationAreaName { get; set; }

		//运营方式编码
		public string FoodMethodCode { get; set; }

		//运营方式名称
		public string FoodMethodName { get; set; }

		//企业类型编码
		public string FoodTypeCode { get; set; }

		//企业类型名称
		public string FoodTypeName { get; set; }

		//用户标识
		public int UserId { get; set; }

		//用户会话标识
		public string UserSession { get; set; }

		//用户编码
		public string UserCode { get; set; }

		//用户姓名
		public string UserName { get; set; }

		//固定电话
		public string UserTel { get; set; }

		//手机号
		public string UserMobile { get; set; }

		//电子邮件
		public string UserEmail { get; set; }

		//性别编码  1 = 男 2 = 女
		public string GenderCode { get; set; }

		//性别名称
		public string GenderName { get; set; }

		//用户头像
		public string UserImgUrl { get; set; }

		//用户头像URL 缩略图
		public string UserImgThumUrl { get; set; }

		//证件类型
		public string CredTypeCode { get; set; }

		//证件号码
		public string CredNum { get; set; }

		//省份
		public string ProvinceCode { get; set; }

		//城市
		public string CityCode { get; set; }

		//区县
		public string AreaCode { get; set; }

		//学历
		public string DegreeCode { get; set; }

		//职务
		public string DutyCode { get; set; }

		//是否完善个人资料【1=是，0=否】
		public int FinishProfile { get; set; }
	}
}
