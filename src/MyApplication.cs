/*
 * Runs once when the application process starts: it measures the display, initializes the shared
 * image loader with its default configuration, and sends one terminal registration request. That
 * request describes the OS, brand and model, device id, app version and screen size. The screen
 * width is also stored in Setting.ScreenWidth for other code to read.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Com.Nostra13.Universalimageloader.Core;

using Android.Util;
using Android.Views;
using Android.Widget;

namespace Canteen.Droid
{
	[Application]
	public class MyApplication : Application
	{
		public MyApplication() : base()
		{
		}

		public MyApplication(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public override void OnCreate()
		{
			base.OnCreate();

			Point point = new Point();
			// GetSize fills the point with the display's width and height in pixels, which feed
			// both the registration request and Setting.ScreenWidth.
			Application.Context.GetSystemService(Android.Content.Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay.GetSize(point);

			//初始化图像加载引擎
			ImageLoader.Instance.Init(ImageLoaderConfiguration.CreateDefault(Android.App.Application.Context));

			//注册终端
			UtilityService service = new UtilityService();
			// The nested assignment to ScreenWidth writes point.X into Setting.ScreenWidth and
			// into the request in a single step.
			RegTerminalInfo.Request request = new RegTerminalInfo.Request()
			{
				Terminal = new TerminalInfo()
				{
					OsType = "Android",
					OsVersion = Build.VERSION.Release,
					TerminalType = Build.Brand + " " + Build.Model,
					TerminalImei = Setting.DeviceId,
					AppVersion = PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.Activities).VersionName,
					ScreenWidth = Setting.ScreenWidth = point.X,
					ScreenHeight = point.Y,
				}
			};
			// Only the request is sent here, with no callback passed and nothing done with any
			// result.
			service.RegTerminal(request);
		}
	}
}
