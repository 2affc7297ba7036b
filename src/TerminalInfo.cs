/*
 * Description of the device sent when registering the terminal: OS type and version, handset type,
 * device id, app version and screen size.
 */
namespace Canteen.Droid
{
	public class TerminalInfo
	{
		//操作系统类型
		public string OsType { get; set; }

		//操作系统版本
		public string OsVersion { get; set; }

		//手机类型
		public string TerminalType { get; set; }

		//国际IMEI识别码
		public string TerminalImei { get; set; }

		//客户端软件版本
		public string AppVersion { get; set; }

		//设备屏幕宽度
		public double ScreenWidth { get; set; }

		//设备屏幕高度
		public double ScreenHeight { get; set; }
	}
}
