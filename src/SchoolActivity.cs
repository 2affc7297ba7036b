/*
 * Shows and edits the current user's school record: region, name, student count, meal type and
 * meal mode. Fields are filled from Setting.User. Each picker screen opens with its own request
 * code from 1 to 5, and OnActivityResult writes the pick straight into Setting.User and the
 * matching label. SaveClick checks the form in screen order and sends UpdateOrganization an
 * organization built mostly from Setting.User; SaveCompleted copies the server's answer back into
 * Setting.User and finishes with Result.Ok. Picks stay in Setting.User even when the screen is
 * left without saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Canteen.Droid;
using Android.Text;
using Newtonsoft.Json;

namespace Canteen.Droid
{
	/// <summary>
	/// The keyboard stays hidden when the screen opens, even though the screen holds text boxes.
	/// </summary>
	[Activity(WindowSoftInputMode = Android.Views.SoftInput.StateHidden)]
	public class SchoolActivity : FrameActivity
	{
		/// <summary>
		/// Used only by SaveClick to send the update.
		/// </summary>
		public UserService userService = new UserService();
		private TextView txtArea1;
		private TextView txtArea2;
		private TextView txtArea3;
		private EditText txtName;
		private EditText txtStudents;
		/// <summary>
		/// A label, not an input: its text changes only through the picker results in
		/// OnActivityResult.
		/// </summary>
		private TextView txtType;
		private TextView txtMode;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContent(Resource.Layout.School);
			Caption = "学校信息";

			var layoutArea1 = FindViewById(Resource.Id.layoutArea1);
			layoutArea1.Click += Area1Click;
			var layoutArea2 = FindViewById(Resource.Id.layoutArea2);
			layoutArea2.Click += Area2Click;
			var layoutArea3 = FindViewById(Resource.Id.layoutArea3);
			layoutArea3.Click += Area3Click;
			var layoutType = FindViewById(Resource.Id.layoutType);
			layoutType.Click += TypeClick;
			var layoutMode = FindViewById(Resource.Id.layoutMode);
			layoutMode.Click += ModeClick;
			var back = FindViewById(Resource.Id.back);
			back.Click += OnLeft;
			var btnSave = FindViewById(Resource.Id.btnSave);
			btnSave.Click += SaveClick;

			txtArea1 = FindViewById<TextView>(Resource.Id.txtArea1);
			txtArea2 = FindViewById<TextView>(Resource.Id.txtArea2);
			txtArea3 = FindViewById<TextView>(Resource.Id.txtArea3);
			txtName = FindViewById<EditText>(Resource.Id.txtName);
			txtStudents = FindViewById<EditText>(Resource.Id.txtStudents);
			txtType = FindViewById<TextView>(Resource.Id.txtType);
			txtMode = FindViewById<TextView>(Resource.Id.txtMode);

			// Initial values come from Setting.User, and the student count is shown as its integer
			// text.
			txtArea1.Text = Setting.User.OrganizationProvinceName;
			txtArea2.Text = Setting.User.OrganizationCityName;
			txtArea3.Text = Setting.User.OrganizationAreaName;
			txtName.Text = Setting.User.OrganizationName;
			txtStudents.Text = Setting.User.OrganizationStudents.ToString();
			txtType.Text = Setting.User.FoodTypeName;
			txtMode.Text = Setting.User.FoodMethodName;
		}

		private void Area1Click(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(AreaActivity));
			// Level 1 sends the current province code; result code 1 clears city and area in
			// OnActivityResult.
			intent.PutExtra("Level", 1);
			intent.PutExtra("Area1", Setting.User.OrganizationProvinceCode);
			intent.PutExtra("Caption", "请选择省份");
			StartActivityForResult(intent, 1);
			OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
		}

		private void Area2Click(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(AreaActivity));
			intent.PutExtra("Level", 2);
			intent.PutExtra("Area1", Setting.User.OrganizationProvinceCode);
			// Level 2 sends the province code along with the current city code.
			intent.PutExtra("Area2", Setting.User.OrganizationCityCode);
			intent.PutExtra("Caption", "请选择城市");
			StartActivityForResult(intent, 2);
			OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
		}

		private void Area3Click(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(AreaActivity));
			intent.PutExtra("Level", 3);
			intent.PutExtra("Area1", Setting.User.OrganizationProvinceCode);
			intent.PutExtra("Area2", Setting.User.OrganizationCityCode);
			// Level 3 sends all three region codes chosen so far.
			intent.PutExtra("Area3", Setting.User.OrganizationAreaCode);
			intent.PutExtra("Caption", "请选择区/县");
			StartActivityForResult(intent, 3);
			OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
		}

		private void TypeClick(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(ParameterActivity));
			intent.PutExtra("Name", "FeedingType");
			// Multiple selection is allowed, and the current comma-joined codes go out as Ids;
			// request code 4 gets back a list under Models.
			intent.PutExtra("Multiple", true);
			intent.PutExtra("Ids", Setting.User.FoodTypeCode);
			intent.PutExtra("Caption", "请选择供餐类型");
			StartActivityForResult(intent, 4);
			OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
		}

		private void ModeClick(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(ParameterActivity));
			intent.PutExtra("Name", "CookbookMode");
			intent.PutExtra("Multiple", true);
			// Same setup as TypeClick for the meal mode codes, returned with request code 5.
			intent.PutExtra("Ids", Setting.User.FoodMethodCode);
			intent.PutExtra("Caption", "请选择配餐形式");
			StartActivityForResult(intent, 5);
			OverridePendingTransition(Resource.Animation.FadeIn, Resource.Animation.FadeOut);
		}

		/// <summary>
		/// The checks run in screen order and stop at the first empty field, or a student count
		/// that is no whole number within int range, so only one toast shows at a time.
		/// </summary>
		private void SaveClick(object sender, EventArgs e)
		{
			if(string.IsNullOrEmpty(txtArea1.Text))
			{
				ShowToast("请选择省份");
				return;
			}
			if (string.IsNullOrEmpty(txtArea2.Text))
			{
				ShowToast("请选择城市");
				return;
			}
			if (string.IsNullOrEmpty(txtArea3.Text))
			{
				ShowToast("请选择区/县");
				return;
			}
			if (string.IsNullOrEmpty(txtName.Text))
			{
				ShowToast("请输入学校姓名");
				return;
			}
			// For example, "850" passes as 850, while "8.5", a number beyond int range or a blank
			// entry fails TryParse and shows the same toast as an empty box.
			if (string.IsNullOrEmpty(txtStudents.Text) || !int.TryParse(txtStudents.Text, out var students))
			{
				ShowToast("请输入在校学生数");
				return;
			}
			if (string.IsNullOrEmpty(txtType.Text))
			{
				ShowToast("请选择餐制");
				return;
			}
			if (string.IsNullOrEmpty(txtMode.Text))
			{
				ShowToast("请选择配餐形式");
				return;
			}
			Loading.Show();
			// Region and meal fields are read from Setting.User, where OnActivityResult already
			// stored the picks; only name and student count come from the text boxes.
			userService.UpdateOrganization(new UpdateOrganizationInfo.Request
			{
				Organization = new OrganizationInfo
				{
					OrganizationTypeId = Setting.User.OrganizationTypeId,
					OrganizationTypeCode = Setting.User.OrganizationTypeCode,
					OrganizationTypeName = Setting.User.OrganizationTypeName,
					OrganizationId = Setting.User.OrganizationId,
					OrganizationCode = Setting.User.OrganizationCode,
					OrganizationName = txtName.Text,
					OrganizationStudents = students,
					OrganizationProvinceCode = Setting.User.OrganizationProvinceCode,
					OrganizationProvinceName = Setting.User.OrganizationProvinceName,
					OrganizationCityCode = Setting.User.OrganizationCityCode,
					OrganizationCityName = Setting.User.OrganizationCityName,
					OrganizationAreaCode = Setting.User.OrganizationAreaCode,
					OrganizationAreaName = Setting.User.OrganizationAreaName,
					FoodMethodCode = Setting.User.FoodMethodCode,
					FoodMethodName = Setting.User.FoodMethodName,
					FoodTypeCode = Setting.User.FoodTypeCode,
					FoodTypeName = Setting.User.FoodTypeName,
				},
			}, SaveCompleted);
		}

		private void SaveCompleted(Exception e, UpdateOrganizationInfo.Response response)
		{
			// The loading overlay is hidden first, so every exit path below leaves the screen
			// usable.
			Loading.Hide();
			if(null != e)
			{
				ShowToast(e.Message);
				return;
			}
			// A reply without an exception counts only when ResultNum equals Success; otherwise
			// the server's ResultDesc is shown.
			if(response.Result.ResultNum != (int)EnumResult.Success)
			{
				ShowToast(response.Result.ResultDesc);
				return;
			}
			//保存机构
			Setting.User.OrganizationTypeId = response.Data.OrganizationTypeId;
			Setting.User.OrganizationTypeCode = response.Data.OrganizationTypeCode;
			Setting.User.OrganizationTypeName = response.Data.OrganizationTypeName;
			Setting.User.OrganizationId = response.Data.OrganizationId;
			Setting.User.OrganizationCode = response.Data.OrganizationCode;
			Setting.User.OrganizationName = response.Data.OrganizationName;
			Setting.User.OrganizationStudents = response.Data.OrganizationStudents;
			Setting.User.OrganizationProvinceCode = response.Data.OrganizationProvinceCode;
			Setting.User.OrganizationProvinceName = response.Data.OrganizationProvinceName;
			Setting.User.OrganizationCityCode = response.Data.OrganizationCityCode;
			Setting.User.OrganizationCityName = response.Data.OrganizationCityName;
			Setting.User.OrganizationAreaCode = response.Data.OrganizationAreaCode;
			Setting.User.OrganizationAreaName = response.Data.OrganizationAreaName;
			Setting.User.FoodMethodCode = response.Data.FoodMethodCode;
			Setting.User.FoodMethodName = response.Data.FoodMethodName;
			Setting.User.FoodTypeCode = response.Data.FoodTypeCode;
			Setting.User.FoodTypeName = response.Data.FoodTypeName;
			ShowToast("保存成功");
			// Result.Ok is set before Finish, so the screen that opened this one receives it.
			SetResult(Result.Ok);
			Finish();
			FinishAnimation();
		}

		#region 页面间传值

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// A cancelled picker returns a different result code and changes nothing here.
			if(resultCode == Result.Ok)
			{
				switch (requestCode)
				{
					case 1:
						// A new province clears the city and area codes and names, which belonged
						// to the old province. Both lower labels stay empty until chosen again,
						// and SaveClick stops at the city check.
						var area1 = JsonConvert.DeserializeObject<AreaModel>(data.GetStringExtra("Model"));
						Setting.User.OrganizationProvinceCode = area1.ParamCode;
						txtArea1.Text = Setting.User.OrganizationProvinceName = area1.ParamName;
						Setting.User.OrganizationCityCode = string.Empty;
						txtArea2.Text = Setting.User.OrganizationCityName = string.Empty;
						Setting.User.OrganizationAreaCode = string.Empty;
						txtArea3.Text = Setting.User.OrganizationAreaName = string.Empty;
						break;
					case 2:
						// A new city clears only the area, and the province stays.
						var area2 = JsonConvert.DeserializeObject<AreaModel>(data.GetStringExtra("Model"));
						Setting.User.OrganizationCityCode = area2.ParamCode;
						txtArea2.Text = Setting.User.OrganizationCityName = area2.ParamName;
						Setting.User.OrganizationAreaCode = string.Empty;
						txtArea3.Text = Setting.User.OrganizationAreaName = string.Empty;
						break;
					case 3:
						var area3 = JsonConvert.DeserializeObject<AreaModel>(data.GetStringExtra("Model"));
						Setting.User.OrganizationAreaCode = area3.ParamCode;
						txtArea3.Text = Setting.User.OrganizationAreaName = area3.ParamName;
						break;
					case 4:
						// The keys joined by commas become the code and the captions become the
						// name; for example, keys A and B give "A,B". An empty list gives empty
						// strings, which SaveClick then rejects.
						var types = JsonConvert.DeserializeObject<List<ParameterModel>>(data.GetStringExtra("Models"));
						Setting.User.FoodTypeCode = string.Join(",", types.Select(m => m.Key));
						txtType.Text = Setting.User.FoodTypeName = string.Join(",", types.Select(m => m.Caption));
						break;
					case 5:
						// Same joining as case 4, applied to the meal mode.
						var modes = JsonConvert.DeserializeObject<List<ParameterModel>>(data.GetStringExtra("Models"));
						Setting.User.FoodMethodCode = string.Join(",", modes.Select(m => m.Key));
						txtMode.Text = Setting.User.FoodMethodName = string.Join(",", modes.Select(m => m.Caption));
						break;
				}
			}
		}

		#endregion

	}
}
