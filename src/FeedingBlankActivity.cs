/*
 * Form for reporting no meals over a date range with a memo, used both for new records and for
 * editing one passed in as JSON. OnCreate fills the fields from the Model extra, or else from an
 * optional Date extra, and reads a device IP address once. NextClick checks the dates and the
 * memo, builds or updates the model, and calls either the add or the update service. The matching
 * ReportedCompleted overload sends the saved record back to the caller with Result.Ok and closes
 * the screen.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.AdjustResize)]
    public class FeedingBlankActivity : FrameActivity
    {
        private FeedingService feedingService = new FeedingService();
        /// <summary>
        /// Initial date for both pickers. Each pick overwrites it, so either picker opens on the
        /// last date chosen in either one.
        /// </summary>
        private DateTime date = DateTime.Now;
        private TextView txtDate;
        private TextView txtEndDate;
        private EditText txtContent;
        /// <summary>
        /// Read once in OnCreate and copied into the model on each submit.
        /// </summary>
        private string localIp;
        /// <summary>
        /// Set by NextClick to choose between the update call and the add call.
        /// </summary>
        private bool isUpdate;

        /// <summary>
        /// Null for a new report until NextClick creates it; set from the intent when a record is
        /// being edited.
        /// </summary>
        public ClaimInfo Model { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create your application here
            this.SetContent(Resource.Layout.FeedingBlank);
            this.Caption = "无供餐上报";

            txtDate = this.FindViewById<TextView>(Resource.Id.txtDate);
            FindViewById(Resource.Id.btnDate).Click += delegate
            {
                // DatePickerDialog counts months from 0, so date.Month - 1 opens the month held in
                // date.
                DatePickerDialog picker = new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                picker.Show();
            };
            
            txtEndDate = this.FindViewById<TextView>(Resource.Id.txtEndDate);
            FindViewById(Resource.Id.btnEndDate).Click += delegate
            {
                DatePickerDialog picker = new DatePickerDialog(this, OnEndDateSet, date.Year, date.Month - 1, date.Day);
                picker.Show();
            };

            txtContent = this.FindViewById<EditText>(Resource.Id.txtContent);

            FindViewById(Resource.Id.btnReport).Click += NextClick;

            // An edit passes the record as JSON. Its dates are written in the same yyyy-MM-dd text
            // form that NextClick later parses.
            var model = this.Intent.GetStringExtra("Model");
            if (!string.IsNullOrEmpty(model))
            {
                this.Model = JsonConvert.DeserializeObject<ClaimInfo>(model);
                txtDate.Text = Model.ClaimDate.ToString("yyyy-MM-dd");
                txtEndDate.Text = Model.ClaimEndDate.ToString("yyyy-MM-dd");
                txtContent.Text = Model.ClaimMemo;
            }
            else
            {
                // A new report can be given a starting date, which fills both the start and the
                // end field.
                var dateStr = this.Intent.GetStringExtra("Date");
                if (!string.IsNullOrEmpty(dateStr))
                {
                    this.date = Convert.ToDateTime(dateStr);
                    txtDate.Text = dateStr;
                    txtEndDate.Text = dateStr;
                }
            }

            localIp = GetIpAddress();
        }

        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            this.date = e.Date;
            txtDate.Text = e.Date.ToString("yyyy-MM-dd");
        }

        void OnEndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            this.date = e.Date;
            txtEndDate.Text = e.Date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: start date present, start not more
        /// than 15 days before today, end date present, end not more than 15 days before today, end
        /// not before start, and memo not empty. A date exactly 15 days ago passes, while one 16
        /// days ago is refused.
        /// </summary>
        void NextClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtDate.Text))
            {
                this.ShowToast("请选择开始日期");
                return;
            }

            if (Convert.ToDateTime(txtDate.Text) < DateTime.Today.AddDays(-15))
            {
                this.ShowToast("开始日期不能早于15天。");
                return;
            }

            if (string.IsNullOrEmpty(txtEndDate.Text))
            {
                this.ShowToast("请选择结束日期");
                return;
            }

            if (Convert.ToDateTime(txtEndDate.Text) < DateTime.Today.AddDays(-15))
            {
                this.ShowToast("结束日期不能早于15天。");
                return;
            }

            if (Convert.ToDateTime(txtEndDate.Text) < Convert.ToDateTime(txtDate.Text))
            {
                this.ShowToast("结束日期不能早于开始日期");
                return;
            }

            if (string.IsNullOrEmpty(txtContent.Text))
            {
                this.ShowToast("请填写备注说明");
                return;
            }

            // With no model this creates a new record with a fresh Guid. Otherwise the model is
            // refreshed: a record the server holds (nonzero ClaimId) is updated, which keeps its
            // ClaimId and ClaimGuid, and one whose add failed is added again.
            if (Model == null)
            {
                // Longitude and latitude come from Setting.Location, using x and y respectively.
                this.Model = new ClaimInfo()
                {
                    ClaimGuid = Guid.NewGuid().ToString(),
                    OrganizationId = Setting.User.OrganizationId,
                    ClaimDate = DateTime.Parse(txtDate.Text),
                    ClaimEndDate = DateTime.Parse(txtEndDate.Text),
                    ClaimMemo = txtContent.Text,
                    IpAddress = localIp,
                    Longitude = Setting.Location.content.point.x,
                    Latitude = Setting.Location.content.point.y
                };
                isUpdate = false;
            }
            else
            {
                this.Model.OrganizationId = Setting.User.OrganizationId;
                this.Model.ClaimDate = DateTime.Parse(txtDate.Text);
                this.Model.ClaimEndDate = DateTime.Parse(txtEndDate.Text);
                this.Model.ClaimMemo = txtContent.Text;
                this.Model.IpAddress = localIp;
                this.Model.Longitude = Setting.Location.content.point.x;
                this.Model.Latitude = Setting.Location.content.point.y;

                isUpdate = this.Model.ClaimId != 0;
            }

            this.Loading.Show();
            // The task only posts back to the UI thread, so the service call itself is made on the
            // UI thread.
            Task.Factory.StartNew(() =>
            {
                this.RunOnUiThread(() =>
                {
                    if (isUpdate)
                    {
                        this.feedingService.UpdateClaim(
                            new UpdateClaimInfo.Request()
                            {
                                Claim = this.Model
                            }, ReportedCompleted);
                    }
                    else
                    {
                        this.feedingService.AddClaim(
                            new AddClaimInfo.Request()
                            {
                                Claim = this.Model
                            }, ReportedCompleted);
                    }
                });
            });
        }

        /// <summary>
        /// Handles an add. It sends the saved record back with no Id extra, so a caller that reads
        /// Id gets its default value.
        /// </summary>
        void ReportedCompleted(Exception e, AddClaimInfo.Response response)
        {
            // Hidden before the result is checked, so the indicator goes away on every outcome.
            this.Loading.Hide();

            if (e != null)
            {
                this.ShowToast(e.Message);
                return;
            }
            else if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                this.ShowToast(response.Result.ResultDesc);
                return;
            }

            this.ShowToast("上报成功");

            var intent = new Intent();
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
            // On failure the method returns before this point, so the screen stays open with the
            // input kept and the user can submit again.
            this.SetResult(Result.Ok, intent);
            this.Finish();
        }

        /// <summary>
        /// Handles an update. It sends back the Id this screen was opened with, so the caller can
        /// find and replace the matching row.
        /// </summary>
        void ReportedCompleted(Exception e, UpdateClaimInfo.Response response)
        {
            this.Loading.Hide();

            if (e != null)
            {
                this.ShowToast(e.Message);
                return;
            }
            else if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                this.ShowToast(response.Result.ResultDesc);
                return;
            }

            this.ShowToast("上报成功");

            var intent = new Intent();
            intent.PutExtra("Id", this.Intent.GetIntExtra("Id", 0));
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
            this.SetResult(Result.Ok, intent);
            this.Finish();
        }

        /// <summary>
        /// Walks every address of every network interface and keeps the last non-loopback one that
        /// has exactly three dots and does not start with 192., 127., 10. or 172. It returns an
        /// empty string if nothing matches or if the lookup throws.
        /// </summary>
        private string GetIpAddress()
        {
            try
            {
                string fAddr = "";

                Java.Util.IEnumeration faces = Java.Net.NetworkInterface.NetworkInterfaces;
                while (faces.HasMoreElements)
                {
                    Java.Net.NetworkInterface face = (Java.Net.NetworkInterface)faces.NextElement();
                    Java.Util.IEnumeration addresses = face.InetAddresses;

                    while (addresses.HasMoreElements)
                    {
                        Java.Net.InetAddress addr = (Java.Net.InetAddress)addresses.NextElement();

                        if (!addr.IsLoopbackAddress)
                        {
                            Console.WriteLine(addr.ToString());

                            string caddr = addr.HostAddress;
                            if (!string.IsNullOrEmpty(caddr))
                            {
                                if (caddr.Length - caddr.Replace(".", "").Length == 3
                                    && !caddr.StartsWith("192.")
                                    && !caddr.StartsWith("127.")
                                    && !caddr.StartsWith("10.")
                                    && !caddr.StartsWith("172.")
                                    )
                                {
                                    // Later matches overwrite earlier ones, so the last matching
                                    // address is the one returned.
                                    fAddr = caddr;
                                }
                            }
                        }
                    }
                }

                return fAddr;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("GetIpAddress", ex.Message);
            }

            return "";
        }
    }
}
