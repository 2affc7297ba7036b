/*
 * Settings screen built as a fixed five-row list whose row positions decide what a tap does. One
 * row opens a privacy page, one starts a phone call, and one checks for updates. The update check
 * downloads version JSON from a server path held in a string resource. It then compares that
 * version with the installed version name and offers to open the download address in a browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;

using Newtonsoft.Json;
using System.Net;
using Android.Net;

namespace Canteen.Droid {
    [Activity]
    public class SettingActivity : FrameActivity {
        ListView listview;
        SimpleAdapter adapter;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.ListView);
            Caption = "设置";
            listview = FindViewById<ListView>(Resource.Id.MainListView);
            listview.ItemClick += ItemClick;
            // Row order matters, because ItemClick dispatches on position rather than on the
            // model.
            listview.Adapter = adapter = new SimpleAdapter {
                Context = this,
                DataSource = new List<SimpleModel> {
                    new SimpleModel { Caption = "隐私条款" },
                    new SimpleModel { Caption = "联系电话", Value = "01000000000" },
                    new SimpleModel { Caption = "电子邮箱", Value = "contact@mail.example" },
                    new SimpleModel { Caption = "应用版本", Value = PackageManager.GetPackageInfo(PackageName, Android.Content.PM.PackageInfoFlags.Activities).VersionName },
                    new SimpleModel { Caption = "检查更新" }
                }
            };
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
            var model = adapter[e.Position];
            // Positions 2 and 3 (email and version) have no action.
            switch (e.Position) {
                case 0:
                    var uri = Android.Net.Uri.Parse("http://privacy.example");
                    var intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                    break;
                case 1:
                    // ActionCall places the call straight away with the row's value, rather than
                    // opening the dialer.
                    var call = new Intent(Intent.ActionCall, Android.Net.Uri.Parse(@"tel:" + model.Value));
                    StartActivity(call);
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    // The loading indicator stays up until the download completes. A new WebClient
                    // is created for each tap.
                    Loading.Show();
                    var wc = new WebClient();
                    wc.DownloadStringCompleted += DownloadVersionCompleted;
                    wc.DownloadStringAsync(new System.Uri(Resources.GetString(Resource.String.ApkServerPath)));
                    break;
            }
        }

        private void DownloadVersionCompleted(object sender, DownloadStringCompletedEventArgs e) {
            // The completion is marshalled to the UI thread before the dialog or toast is touched.
            RunOnUiThread(() => {
                Loading.Hide();
                // On an error or an empty body, only the loading indicator is hidden.
                if (e.Error == null && !string.IsNullOrEmpty(e.Result)) {
                    var version = JsonConvert.DeserializeObject<VersionModel>(e.Result);
                    // VersionName must parse as a number with a '.' whatever the device's locale; for
                    // example "1.2" becomes 1.2f and is compared with the server's Code.
                    var local = Convert.ToSingle(PackageManager.GetPackageInfo(PackageName, Android.Content.PM.PackageInfoFlags.Activities).VersionName, System.Globalization.CultureInfo.InvariantCulture);
                    // An update is offered only when the server code is strictly greater than the
                    // local version. Both are shown with one decimal place.
                    if (version.Code > local) {
                        var msg = new StringBuilder();
                        msg.AppendFormat("当前版本：{0}", local.ToString("0.0"));
                        msg.AppendLine();
                        msg.AppendFormat("最新版本：{0}", version.Code.ToString("0.0"));
                        msg.AppendLine();
                        msg.AppendLine();
                        msg.Append("点击确认更新后将启动手机浏览器进行下载，下载完成后请手动点击进行安装");

                        new AlertDialog.Builder(this)
                            .SetTitle("软件更新")
                            .SetMessage(msg.ToString())
                            .SetPositiveButton("更新", (dialog, args) => {
                                // The URL is checked to be absolute before being handed to a
                                // browser view intent. Otherwise a toast is shown.
                                if (!System.Uri.IsWellFormedUriString(version.Url, UriKind.Absolute)) {
                                    ShowToast("更新文件地址错误，请手动下载更新。");
                                    return;
                                }
                                var uri = Android.Net.Uri.Parse(version.Url);
                                var intent = new Intent(Intent.ActionView, uri);
                                StartActivity(intent);
                            })
                            .SetNegativeButton("暂不", (dialog, args) => { })
                            .Create().Show();

                    } else {
                        ShowToast("已经是最新版本");
                    }
                }
            });
        }
    }
}
