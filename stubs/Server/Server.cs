// Stand-in for the MobileClient.asmx web service: answers the SOAP 1.1 Execute(methodName, jsonData) posts on HttpListener from a seed kept in memory, and serves its /Upload/ images and the version file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Canteen.Droid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Canteen.WebService
{
	public class User : UserInfo
	{
		public string Password { get; set; }
		public bool ShouldSerializePassword() => false;
	}

	public class Feedback : FeedbackInfo
	{
		public int UserId { get; set; }
	}

	public class Server
	{
		static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Ns = "http://www.valralin.com/";
		const string Upload = "http://service.example/Upload/";
		public List<User> Users = new List<User>();
		public List<OrganizationInfo> Organizations = new List<OrganizationInfo>();
		public List<MaterialInfo> Materials = new List<MaterialInfo>();
		public List<MenuInfo> Menus = new List<MenuInfo>();
		public List<ClaimInfo> Claims = new List<ClaimInfo>();
		public List<MessageInfo> Messages = new List<MessageInfo>();
		public List<Feedback> Feedback = new List<Feedback>();
		public List<KnowledgeCategoryInfo> KwCategories = new List<KnowledgeCategoryInfo>();
		public List<KnowledgeInfo> KwInfos = new List<KnowledgeInfo>();
		public List<TerminalInfo> Terminals = new List<TerminalInfo>();
		public VersionModel Version;
		public string VersionPath = "/Version.js";
		public Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>();
		/// <summary>UserSession to UserId; every login adds one.</summary>
		public Dictionary<string, int> Sessions = new Dictionary<string, int>();
		HttpListener listener;
		Thread accept;
		int seq = 1000;

		public Server(string seedFile = null)
		{
			var seed = JObject.Parse(File.ReadAllText(seedFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")));
			// Seed claims carry Day (days before today, or after it when that leaves the month) and Span (extra days).
			foreach (JObject c in seed["Claims"] ?? new JArray())
			{
				var d = DateTime.Today.AddDays(-(int)c["Day"]);
				if (d.Month != DateTime.Today.Month) d = DateTime.Today.AddDays((int)c["Day"]);
				c["ClaimDate"] = d.ToString("yyyy-MM-dd");
				c["ClaimEndDate"] = d.AddDays((int?)c["Span"] ?? 0).ToString("yyyy-MM-dd");
			}
			JsonConvert.PopulateObject(seed.ToString(), this);
			Menus.ForEach(Fill);
			// The seed's pictures are served as plain coloured images.
			foreach (var url in seed.Descendants().OfType<JValue>().Select(v => v.Value as string).Where(s => s != null && s.StartsWith(Upload) && s.EndsWith(".jpg")))
				using (var b = new Bitmap(240, 180))
				using (var g = Graphics.FromImage(b))
				{
					g.Clear(Color.FromArgb(url.GetHashCode() | unchecked((int)0xFF000000)));
					Images[url.Substring(Upload.Length)] = Jpeg(b);
				}
		}

		public int Start(int port = 0)
		{
			if (port == 0)
			{
				var t = new TcpListener(IPAddress.Loopback, 0);
				t.Start();
				port = ((IPEndPoint)t.LocalEndpoint).Port;
				t.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://*:" + port + "/");
			listener.Start();
			(accept = new Thread(() =>
			{
				while (listener.IsListening)
					try
					{
						var c = listener.GetContext();
						ThreadPool.QueueUserWorkItem(_ =>
						{
							try { Serve(c); }
							catch (Exception) { c.Response.Abort(); }
						});
					}
					catch (Exception) { }
			}) { IsBackground = true }).Start();
			return port;
		}

		/// <summary>Closes the listener and waits for its thread, so none is left running when the tests' domain unloads.</summary>
		public void Stop() { listener?.Stop(); listener?.Close(); accept?.Join(); }

		void Serve(HttpListenerContext c)
		{
			var path = c.Request.Url.AbsolutePath;
			byte[] body = null;
			if (c.Request.HttpMethod == "POST" && path.EndsWith("/MobileClient.asmx", StringComparison.OrdinalIgnoreCase))
			{
				var x = XDocument.Load(c.Request.InputStream);
				Func<string, string> arg = n => x.Descendants().FirstOrDefault(e => e.Name.LocalName == n)?.Value;
				var answer = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
					new XElement(Soap + "Body", new XElement(Ns + "ExecuteResponse", new XElement(Ns + "ExecuteResult", Execute(arg("methodName"), arg("jsonData"))))));
				c.Response.ContentType = "text/xml; charset=utf-8";
				body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + answer.ToString(SaveOptions.DisableFormatting));
			}
			else if (path == VersionPath)
			{
				c.Response.ContentType = "application/json; charset=utf-8";
				body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Version));
			}
			else if (path.StartsWith("/Upload/"))
				lock (this)
					if (Images.TryGetValue(path.Substring(8), out body))
						c.Response.ContentType = "image/jpeg";
			if (body == null)
			{
				c.Response.StatusCode = 404;
				body = new byte[0];
			}
			c.Response.ContentLength64 = body.Length;
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}

		/// <summary>The JSON answer to one Execute call; usable without HTTP.</summary>
		public string Execute(string method, string json)
		{
			object answer;
			lock (this)
				try
				{
					answer = Call(method, JObject.Parse(string.IsNullOrEmpty(json) ? "{}" : json));
				}
				catch (Exception ex)
				{
					answer = Fail("服务器错误：" + ex.Message);
				}
			return JsonConvert.SerializeObject(answer);
		}

		static ResultInfo Ok() => new ResultInfo { ResultNum = 1, ResultDesc = "操作成功" };
		static object Fail(string desc, int num = 0) => new { Result = new ResultInfo { ResultNum = num, ResultDesc = desc } };
		static int Int(JObject q, string key) => (int?)q[key] ?? 0;
		static bool Is(string value, JObject q, string key) => string.IsNullOrEmpty((string)q[key]) || value == (string)q[key];
		static bool Like(JObject q, string key, params string[] values) => string.IsNullOrEmpty((string)q[key]) || values.Any(v => v != null && v.Contains((string)q[key]));
		static int Next<T>(List<T> list, Func<T, int> id) => list.Count == 0 ? 1 : list.Max(id) + 1;

		static List<T> Page<T>(IEnumerable<T> items, JObject q, out int count)
		{
			var list = items.ToList();
			count = list.Count;
			int size = Int(q, "PageSize"), num = Math.Max(1, Int(q, "PageNum"));
			return size > 0 ? list.Skip((num - 1) * size).Take(size).ToList() : list;
		}

		static void Replace<T>(List<T> list, T old, T item)
		{
			if (old == null) list.Add(item);
			else list[list.IndexOf(old)] = item;
		}

		static byte[] Jpeg(Image image)
		{
			using (var ms = new MemoryStream())
			{
				image.Save(ms, ImageFormat.Jpeg);
				return ms.ToArray();
			}
		}

		/// <summary>Url and thumbnail Url of an uploaded image: a Base64 one is stored with a scaled-down thumbnail, any other keeps its address.</summary>
		string[] Store(UploadImageInfo image)
		{
			if (image == null) return null;
			if (image.UploadMethod != "Base64") return new[] { image.ImageUrl, image.ImageThumUrl ?? image.ImageUrl };
			var name = Path.GetFileName(image.ImageName ?? "");
			if (name == "" || Images.ContainsKey(name)) name = Guid.NewGuid() + ".jpg";
			var data = Convert.FromBase64String(image.ImageData);
			using (var source = Image.FromStream(new MemoryStream(data)))
			{
				var k = Math.Min(1.0, 200.0 / Math.Max(source.Width, source.Height));
				using (var thumb = new Bitmap(source, Math.Max(1, (int)(source.Width * k)), Math.Max(1, (int)(source.Height * k))))
					Images["thum_" + name] = Jpeg(thumb);
			}
			Images[name] = data;
			return new[] { Upload + name, Upload + "thum_" + name };
		}

		static string Caption(string asset, string key)
		{
			var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", asset);
			return File.Exists(file) ? (string)JArray.Parse(File.ReadAllText(file)).FirstOrDefault(p => (string)p["Key"] == key)?["Caption"] : null;
		}

		/// <summary>The user with the fields of the organization it belongs to.</summary>
		User Sync(User user)
		{
			var org = Organizations.FirstOrDefault(o => o.OrganizationId == user.OrganizationId);
			if (org != null) JsonConvert.PopulateObject(JsonConvert.SerializeObject(org), user);
			return user;
		}

		/// <summary>Gives the menu's items their ids and the names and images of their materials.</summary>
		void Fill(MenuInfo menu)
		{
			foreach (var item in menu.Items ?? (menu.Items = new List<MenuDetailInfo>()))
			{
				if (item.MenuDetailId == 0) item.MenuDetailId = ++seq;
				var material = Materials.FirstOrDefault(x => x.MaterialId == item.MaterialId);
				if (material == null) continue;
				item.MaterialName = material.MaterialName;
				item.MaterialImgUrl = material.MaterialImgUrl;
				item.MaterialImgThumUrl = material.MaterialImgThumUrl;
			}
		}

		User SignedIn(JObject q)
		{
			int id;
			var session = (string)q["UserSession"];
			return session != null && Sessions.TryGetValue(session, out id) && id == Int(q, "UserId") ? Users.First(u => u.UserId == id) : null;
		}

		object Call(string method, JObject q)
		{
			int n;
			if (method == "RegTerminal")
			{
				Terminals.Add(q["Terminal"].ToObject<TerminalInfo>());
				return new RegTerminalInfo.Response { Result = Ok() };
			}
			if (method == "VerifyLogin")
			{
				var u = Users.FirstOrDefault(x => x.UserCode == (string)q["UserCode"]);
				if (u == null || u.Password != (string)q["UserPassword"]) return Fail("用户名或密码错误");
				Sessions[u.UserSession = Guid.NewGuid().ToString("N")] = u.UserId;
				return new VerifyLoginInfo.Response { Result = Ok(), User = Sync(u) };
			}
			var user = SignedIn(q);
			if (user == null) return Fail("登录已失效，请重新登录", -1);
			var org = user.OrganizationId;
			switch (method)
			{
				case "UpdateProfile":
					{
						if (string.IsNullOrEmpty((string)q["UserName"])) return Fail("请输入姓名");
						foreach (var key in new[] { "UserName", "UserTel", "UserMobile", "UserEmail", "GenderCode" })
							typeof(UserInfo).GetProperty(key).SetValue(user, (string)q[key]);
						user.GenderName = Caption("Gender.js", user.GenderCode) ?? user.GenderName;
						var image = Store(q["UserImg"]?.ToObject<UploadImageInfo>());
						if (image != null)
						{
							user.UserImgUrl = image[0];
							user.UserImgThumUrl = image[1];
						}
						user.FinishProfile = 1;
						return new UpdateProfileInfo.Response { Result = Ok(), User = Sync(user) };
					}
				case "UpdateOrganization":
					{
						var o = q["Organization"].ToObject<OrganizationInfo>();
						if (string.IsNullOrEmpty(o.OrganizationName)) return Fail("请输入学校名称");
						var old = Organizations.FirstOrDefault(x => x.OrganizationId == org);
						o.OrganizationId = user.OrganizationId = old?.OrganizationId ?? Next(Organizations, x => x.OrganizationId);
						o.OrganizationCode = old?.OrganizationCode ?? "ORG" + o.OrganizationId;
						Replace(Organizations, old, o);
						Sync(user);
						return new UpdateOrganizationInfo.Response { Result = Ok(), Data = o };
					}
				case "UpdatePassword":
					if (user.Password != (string)q["OldPassword"]) return Fail("原密码不正确");
					if (string.IsNullOrEmpty((string)q["NewPassword"])) return Fail("请输入新密码");
					if ((string)q["NewPassword"] != (string)q["ConPassword"]) return Fail("两次输入的密码不一致");
					user.Password = (string)q["NewPassword"];
					return new UpdatePasswordInfo.Response { Result = Ok() };
				case "AddClaim":
				case "UpdateClaim":
					return SaveClaim(org, q["Claim"].ToObject<ClaimInfo>(), method == "AddClaim");
				case "GetClaim":
					{
						int id = Int(q, "ClaimId"), month = Int(q, "YearMonth");
						var list = Page(id > 0 ? Claims.Where(c => c.ClaimId == id) : Claims
							.Where(c => c.OrganizationId == org && Is(c.FoodMethodCode, q, "FoodMethodCode") && Is(c.FoodTypeCode, q, "FoodTypeCode")
								&& (month == 0 || c.ClaimDate.Year * 100 + c.ClaimDate.Month <= month && month <= c.ClaimEndDate.Year * 100 + c.ClaimEndDate.Month))
							.OrderByDescending(c => c.ClaimDate).ThenByDescending(c => c.ClaimId), q, out n);
						return new GetClaimInfo.Response { Result = Ok(), DataCount = n, Data = list };
					}
				case "DelClaim":
					{
						var claim = Claims.FirstOrDefault(c => c.OrganizationId == org && c.ClaimId == Int(q, "ClaimId"));
						if (claim == null) return Fail("上报记录不存在");
						if (claim.Status == 2) return Fail("已审核通过的上报不能删除");
						Claims.Remove(claim);
						return new DelClaimInfo.Response { Result = Ok() };
					}
				case "GetClaimReport":
					return ClaimReport(q);
				case "GetMenu":
					{
						var list = Page(Menus.Where(x => x.OrganizationId == org && (Int(q, "MenuId") == 0 || x.MenuId == Int(q, "MenuId"))
							&& Is(x.FoodMethodCode, q, "FoodMethodCode") && Is(x.MenuTypeCode, q, "MenuTypeCode") && Like(q, "MenuKeyword", x.MenuName, x.MenuBrand)), q, out n);
						return new GetMenuInfo.Response { Result = Ok(), DataCount = n, Data = list };
					}
				case "AddMenu":
				case "UpdateMenu":
					{
						var menu = q["Menu"].ToObject<MenuInfo>();
						if (string.IsNullOrEmpty(menu.MenuName)) return Fail("请输入菜谱名称");
						var old = Menus.FirstOrDefault(x => x.OrganizationId == org && x.MenuId == menu.MenuId && method == "UpdateMenu");
						if (old == null && method == "UpdateMenu") return Fail("菜谱不存在");
						menu.OrganizationId = org;
						menu.MenuId = old?.MenuId ?? Next(Menus, x => x.MenuId);
						var image = Store(menu.MenuImg) ?? new[] { old?.MenuImgUrl, old?.MenuImgThumUrl };
						menu.MenuImgUrl = image[0];
						menu.MenuImgThumUrl = image[1];
						menu.MenuImg = null;
						Fill(menu);
						Replace(Menus, old, menu);
						return new AddMenuInfo.Response { Result = Ok(), Data = menu };
					}
				case "DelMenu":
					{
						var ids = ((string)q["MenuIdGroup"] ?? "").Split(',').Select(s => s.Trim()).ToList();
						if (Menus.RemoveAll(x => x.OrganizationId == org && ids.Contains(x.MenuId.ToString())) == 0) return Fail("菜谱不存在");
						return new DelMenuInfo.Response { Result = Ok() };
					}
				case "GetMaterial":
					{
						var list = Page(Materials.Where(x => x.OrganizationId == org && (Int(q, "MaterialId") == 0 || x.MaterialId == Int(q, "MaterialId"))
							&& Is(x.MaterialTypeCode, q, "MaterialTypeCode") && Like(q, "MaterialKeyword", x.MaterialName)), q, out n);
						return new GetMaterialInfo.Response { Result = Ok(), DataCount = n, Data = list };
					}
				case "AddMaterial":
				case "UpdateMaterial":
					{
						var material = q["Material"].ToObject<MaterialInfo>();
						if (string.IsNullOrEmpty(material.MaterialName)) return Fail("请输入原料名称");
						var old = Materials.FirstOrDefault(x => x.OrganizationId == org && x.MaterialId == material.MaterialId && method == "UpdateMaterial");
						if (old == null && method == "UpdateMaterial") return Fail("原料不存在");
						material.OrganizationId = org;
						material.MaterialId = old?.MaterialId ?? Next(Materials, x => x.MaterialId);
						var image = Store(material.MaterialImg) ?? new[] { old?.MaterialImgUrl, old?.MaterialImgThumUrl };
						material.MaterialImgUrl = image[0];
						material.MaterialImgThumUrl = image[1];
						material.MaterialImg = null;
						Replace(Materials, old, material);
						return new AddMaterialInfo.Response { Result = Ok(), Data = material };
					}
				case "DelMaterial":
					{
						var ids = ((string)q["MaterialIdGroup"] ?? "").Split(',').Select(s => s.Trim()).ToList();
						if (Materials.RemoveAll(x => x.OrganizationId == org && ids.Contains(x.MaterialId.ToString())) == 0) return Fail("原料不存在");
						return new DelMaterialInfo.Response { Result = Ok() };
					}
				case "GetFeedback":
					{
						var list = Page(Feedback.Where(f => f.UserId == user.UserId).OrderByDescending(f => f.CreateDate).ThenByDescending(f => f.FeedbackId), q, out n);
						return new GetFeedbackInfo.Response { Result = Ok(), TotalCount = n, Data = list.Cast<FeedbackInfo>().ToList() };
					}
				case "AddFeedback":
					{
						var f = new Feedback { FeedbackTitle = (string)q["FeedbackTitle"], FeedbackContent = (string)q["FeedbackContent"], UserId = user.UserId };
						if (string.IsNullOrEmpty(f.FeedbackTitle)) return Fail("请输入反馈标题");
						if (string.IsNullOrEmpty(f.FeedbackContent)) return Fail("请输入反馈内容");
						f.FeedbackId = Next(Feedback, x => x.FeedbackId);
						f.FeedbackStatusCode = "Submit";
						f.FeedbackStatusName = "已提交";
						f.CreateDate = f.UpdateDate = DateTime.Now;
						Feedback.Add(f);
						return new AddFeedbackInfo.Response { Result = Ok(), Data = f };
					}
				case "GetKwCategory":
					return new GetKwCategoryInfo.Response { Result = Ok(), Data = KwCategories.Where(c => c.ParentWebCategoryId == Int(q, "ParentCategoryId")).OrderBy(c => c.SeqNo).ToList() };
				case "GetKwInfo":
					{
						int id = Int(q, "WebContentId");
						var list = Page(KwInfos.Where(k => id > 0 ? k.WebContentId == id : k.WebCategoryId == Int(q, "WebCategoryId")).OrderBy(k => k.SeqNo), q, out n);
						return new GetKwInfo.Response { Result = Ok(), TotalCount = n, Data = list };
					}
				case "GetMsg":
					{
						var list = Page(Messages.Where(x => x.MessageId > Int(q, "StartId")).OrderByDescending(x => x.MessageId), q, out n);
						return new GetMsgInfo.Response { Result = Ok(), TotalCount = n, Data = list };
					}
			}
			return Fail("未知的方法：" + method);
		}

		object SaveClaim(int org, ClaimInfo claim, bool add)
		{
			var old = add ? null : Claims.FirstOrDefault(c => c.OrganizationId == org && c.ClaimId == claim.ClaimId);
			if (old == null && !add) return Fail("上报记录不存在");
			// A no-meal claim (FeedingBlankActivity) has no type, no mode and no diners, only dates and a memo.
			var blank = claim.PeopleQty == 0 && string.IsNullOrEmpty(claim.FoodTypeCode) && string.IsNullOrEmpty(claim.FoodMethodCode);
			var missing = blank ? (string.IsNullOrEmpty(claim.ClaimMemo) ? "请填写备注说明" : null)
				: string.IsNullOrEmpty(claim.FoodTypeCode) ? "请选择供餐类型"
				: string.IsNullOrEmpty(claim.FoodMethodCode) ? "请选择供餐方式"
				: claim.PeopleQty < 1 ? "请输入用餐人数" : null;
			if (missing != null) return Fail(missing);
			if (!blank && claim.Confirm != 1 && Claims.Any(c => c != old && c.OrganizationId == org && c.ClaimDate.Date == claim.ClaimDate.Date && c.FoodTypeCode == claim.FoodTypeCode))
			{
				var desc = string.Format("{0:yyyy-MM-dd}已经上报过{1}，确定要再次上报吗？", claim.ClaimDate, claim.FoodTypeName);
				return new AddClaimInfo.Response { Result = new ResultInfo { ResultNum = 2, ResultDesc = desc }, ShowConfirm = 1, ConfirmDesc = desc };
			}
			claim.OrganizationId = org;
			claim.ClaimId = old?.ClaimId ?? Next(Claims, c => c.ClaimId);
			if (claim.ClaimEndDate < claim.ClaimDate) claim.ClaimEndDate = claim.ClaimDate;
			claim.Images = claim.ClaimImg == null ? old?.Images ?? new List<ClaimImageInfo>() : claim.ClaimImg.Select(Store)
				.Select(u => new ClaimImageInfo { ClaimImageId = ++seq, ImageName = Path.GetFileName(u[0]), ImageUrl = u[0], ImageThumUrl = u[1] }).ToList();
			claim.ClaimImg = null;
			foreach (var menu in claim.Menus ?? (claim.Menus = old?.Menus ?? new List<ClaimMenuInfo>()))
			{
				var image = Store(menu.MenuImg);
				if (image != null)
				{
					menu.MenuImgUrl = image[0];
					menu.MenuImgThumUrl = image[1];
				}
				menu.MenuImg = null;
				if (menu.ClaimMenuId == 0) menu.ClaimMenuId = ++seq;
				foreach (var m in menu.Materials ?? (menu.Materials = new List<ClaimMaterialInfo>()))
					if (m.ClaimMaterialId == 0) m.ClaimMaterialId = ++seq;
			}
			claim.Confirm = 0;
			claim.Status = 1;
			claim.StatusCode = "Submit";
			claim.StatusDesc = "待审核";
			claim.AuditMemo = null;
			Replace(Claims, old, claim);
			return new AddClaimInfo.Response { Result = Ok(), Data = claim };
		}

		/// <summary>One level of the report: provinces, a province's cities, a city's districts, a district's organizations, an organization's claims.</summary>
		object ClaimReport(JObject q)
		{
			var levels = new[] { "Province", "City", "Area", "Organization", "Claim" };
			string type = (string)q["LocationType"], code = (string)q["LocationCode"], next = levels[Array.IndexOf(levels, type) + 1];
			Func<OrganizationInfo, string, string[]> level = (o, t) =>
				t == "Province" ? new[] { o.OrganizationProvinceCode, o.OrganizationProvinceName }
				: t == "City" ? new[] { o.OrganizationCityCode, o.OrganizationCityName }
				: t == "Area" ? new[] { o.OrganizationAreaCode, o.OrganizationAreaName }
				: new[] { o.OrganizationId.ToString(), o.OrganizationName };
			IEnumerable<LocationInfo> all;
			if (next == "Claim")
				all = Claims.Where(c => c.OrganizationId.ToString() == code).OrderByDescending(c => c.ClaimDate).Select(c => new LocationInfo
				{
					LocationType = next,
					LocationCode = c.ClaimId.ToString(),
					LocationName = string.Format("{0:yyyy-MM-dd} {1}", c.ClaimDate, c.PeopleQty == 0 ? "无供餐：" + c.ClaimMemo : c.FoodTypeName + " " + c.PeopleQty + "人"),
					LocationValue = c.Status.ToString(),
					LocationDesc = c.StatusDesc
				});
			else
				all = Organizations.Where(o => string.IsNullOrEmpty(type) || level(o, type)[0] == code).GroupBy(o => level(o, next)[0])
					.Where(g => !string.IsNullOrEmpty(g.Key)).Select(g => new LocationInfo
					{
						LocationType = next,
						LocationCode = g.Key,
						LocationName = level(g.First(), next)[1],
						LocationValue = Claims.Count(c => g.Any(o => o.OrganizationId == c.OrganizationId)).ToString(),
						LocationDesc = g.Count() + "所学校"
					});
			int n;
			return new GetClaimReportInfo.Response { Result = Ok(), Locations = Page(all, q, out n) };
		}
	}

	static class Program
	{
		static void Main(string[] args)
		{
			Func<string, string> arg = name => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
			var port = new Server(arg("--seed")).Start(int.Parse(arg("--port") ?? "8089"));
			Console.WriteLine("MobileClient.asmx stand-in on port {0}: http_proxy=http://127.0.0.1:{0}", port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
