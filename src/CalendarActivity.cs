/*
 * Shows one month of meal claims as a calendar grid the user can tap. OnCreate sets curDate to the
 * first of the current month, and the arrow images shift it by one month. Each shift goes through
 * MonthDataShow, which asks FeedingService for that month's claims and passes the reply to
 * RefreshCompleted, which rebuilds the grid in ShowMonthWithFlag. Each day cell keeps its claim id
 * in Tag and either its date or the claim as JSON in ContentDescription, and TvOnClick reads both
 * to choose and fill the next screen. An Ok result from that screen reloads the month.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid {

    [Activity]
    public class CalendarActivity : FrameActivity {

        GetClaimInfo.Request request;
        private TableLayout calMain;
        private TextView tvTitle;
        private ImageView ivLeft;
        private ImageView ivRight;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            SetContent(Resource.Layout.Calendar);
            Caption = "数据报告";

            calMain = FindViewById<TableLayout>(Resource.Id.cal_main);
            tvTitle = FindViewById<TextView>(Resource.Id.tv_title_cal);
            ivLeft = FindViewById<ImageView>(Resource.Id.img_left);
            ivRight = FindViewById<ImageView>(Resource.Id.img_right);

            // Formatting today as the 1st and parsing it back drops the day, so curDate holds the
            // 1st at midnight, and ShowMonthWithFlag counts days from it.
            curDate = Convert.ToDateTime(System.DateTime.Today.ToString("yyyy-MM-01"));
            tvTitle.Text = curDate.ToString("yyyy年MM月");

            ivLeft.Click += PreMonthShow;
            ivRight.Click += NextMonthShow;
            MonthDataShow();
        }

        private void NextMonthShow(object sender, EventArgs eventArgs) {
            curDate = curDate.AddMonths(1);
            MonthDataShow();
        }

        private void PreMonthShow(object sender, EventArgs eventArgs) {
            curDate = curDate.AddMonths(-1);
            MonthDataShow();
        }

        /// <summary>
        /// The title and grid are not touched here; they change only when the reply reaches
        /// ShowMonthWithFlag. YearMonth is the four-digit year followed by the two-digit month,
        /// read as one integer.
        /// </summary>
        private void MonthDataShow() {
            Loading.Show();
            request = new GetClaimInfo.Request {
                YearMonth = Convert.ToInt32(curDate.ToString("yyyyMM"))
            };
            feedingService.GetClaim(request, RefreshCompleted);
        }

        private void ShowMonthWithFlag(List<ClaimInfo> data) {
            DateTime caltime = this.curDate;
            if (data == null) {
                data = new List<ClaimInfo>();
            }
            tvTitle.Text = caltime.ToString("yyyy年MM月");

            // Removes rows from the end down to index 1, so the table's first child row stays and
            // every earlier week row is dropped.
            for (int k = calMain.ChildCount - 1; k > 0; k--) {
                calMain.RemoveView(calMain.GetChildAt(k));
            }

            int TextHeight = Dip2Px(this, 35);
            int day = 0, dayofweek = 0;
            // Months are counted as Year*12+Month so the loop can tell when adding days has
            // crossed into the next month, year ends included. A new row starts while the next day
            // to place still lies in the shown month.
            int lastDate = caltime.Year * 12 + caltime.Month;
            int thisDate = lastDate;

            while (lastDate.Equals(thisDate)) {
                TableRow tableRow = new TableRow(this);
                for (int j = 1; j < 8; j++) {
                    DateTime date = caltime.AddDays(day);
                    // Renumbers DayOfWeek so Monday is 1 and Sunday is 7, matching the column
                    // index j. For a month whose 1st is a Wednesday, columns 1 and 2 of the first
                    // row stay blank and day 1 lands in column 3.
                    dayofweek = Convert.ToInt32(date.DayOfWeek);
                    if (dayofweek == 0) {
                        dayofweek = 7;
                    }
                    TextView tv = new TextView(this);
                    tv.Gravity = GravityFlags.Center;
                    tv.SetHeight(TextHeight);
                    tv.Tag = "0";
                    // Unclaimed days carry their date here, and TvOnClick passes it on as the
                    // "Date" extra.
                    tv.ContentDescription = caltime.AddDays(day).ToString("yyyy-MM-dd");

                    // A cell gets a date only when its column matches that date's weekday. This
                    // leaves blank cells before the 1st and after the last day, which take no taps.
                    if (j == dayofweek && lastDate.Equals(thisDate)) {
                        ClaimInfo model = null;
                        // A claim matches a day when its ClaimDate falls on that day, or when the
                        // day lies between ClaimDate and ClaimEndDate; only the first match is
                        // shown.
                        List<ClaimInfo> list = data.Where(t => t.ClaimDate.ToString("yyyyMMdd") == curDate.AddDays(day).ToString("yyyyMMdd")
                            || (t.ClaimDate <= curDate.AddDays(day) && (t.ClaimEndDate >= curDate.AddDays(day)))).ToList();

                        if (list.Count > 0) {
                            model = list.First();
                        }
                        tv.Text = caltime.AddDays(day).Day.ToString();
                        if (model != null) {
                            if (model.Status == 1) {
                                // A status-1 claim with no people and a memo is drawn as absent,
                                // and TvOnClick applies the same test to open
                                // FeedingBlankActivity.
                                if (model.PeopleQty == 0 && !string.IsNullOrEmpty(model.ClaimMemo)) {
                                    tv.SetBackgroundResource(Resource.Mipmap.FeedingAbsent);
                                } else {
                                    tv.SetBackgroundResource(Resource.Mipmap.FeedingTrue);
                                }
                            } else if (model.Status == 2) {
                                tv.SetBackgroundResource(Resource.Mipmap.FeedingAddTrue);
                            } else if (model.Status == 0) {
                                tv.SetBackgroundResource(Resource.Mipmap.FeedingFalse);
                            }
                            // The claim id replaces the "0" tag and the claim JSON replaces the
                            // date, which marks this cell as an existing claim for TvOnClick.
                            tv.Tag = model.ClaimId.ToString();
                            tv.ContentDescription = JsonConvert.SerializeObject(model);
                        } else {

                            if (caltime.AddDays(day) > System.DateTime.Today) {
                                tv.SetBackgroundResource(Resource.Mipmap.FeedingUnSet);
                            } else {
                                tv.SetBackgroundResource(Resource.Mipmap.FeedingUnSet);
                            }
                        }
                        tv.Click += TvOnClick;
                        day++;
                        // Once day steps past the month's last day, lastDate differs from
                        // thisDate, so the rest of this row is blank and no further row is
                        // started.
                        lastDate = caltime.AddDays(day).Year * 12 + caltime.AddDays(day).Month;
                    } else {
                        tv.Text = "";
                        tv.SetBackgroundResource(Resource.Mipmap.FeedingUnSet);
                    }
                    tableRow.AddView(tv);
                }
                calMain.AddView(tableRow);
            }
        }

        FeedingService feedingService = new FeedingService();

        DateTime curDate;
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok) {
                MonthDataShow();
            }
        }

        /// <summary>
        /// A tag of 0 means no claim, so FeedingReportActivity opens with the date string.
        /// Otherwise the JSON is read back to choose the blank or report screen, and the JSON is
        /// sent as "Model". Request code 2 is not checked on return; any Ok result reloads the
        /// month.
        /// </summary>
        private void TvOnClick(object sender, EventArgs eventArgs) {
            TextView tv = (TextView)sender;
            int claimid = 0;
            if (tv.Tag != null) {
                claimid = Convert.ToInt32(tv.Tag.ToString());
            }
            Type updatetype = null;
            if (claimid == 0) {
                updatetype = typeof(FeedingReportActivity);
            } else {
                ClaimInfo model = JsonConvert.DeserializeObject<ClaimInfo>(tv.ContentDescription);
                if (model.PeopleQty == 0 && !string.IsNullOrEmpty(model.ClaimMemo)) {
                    updatetype = typeof(FeedingBlankActivity);
                } else {
                    updatetype = typeof(FeedingReportActivity);
                }
            }
            var intent = new Intent(this, updatetype);
            intent.PutExtra(claimid == 0 ? "Date" : "Model", tv.ContentDescription);
            StartActivityForResult(intent, 2);
            OverridePendingTransition(Resource.Animation.fragment_slide_left_enter, Resource.Animation.fragment_slide_left_exit);
        }

        /// <summary>
        /// On an exception or a non-success result, only a toast is shown and the grid is still
        /// rebuilt from an empty list, so the month shows with no claim flags.
        /// </summary>
        void RefreshCompleted(Exception e, GetClaimInfo.Response response) {
            Loading.Hide();
            List<ClaimInfo> data = new List<ClaimInfo>();
            if (e != null) {
                ShowToast(e.Message);
            } else if (response.Result.ResultNum != (int)EnumResult.Success) {
                ShowToast(response.Result.ResultDesc);
            } else {
                if (response.Data != null) {
                    data = response.Data;
                }
            }
            ShowMonthWithFlag(data);
            Loading.Hide();
        }

        /// <summary>
        /// Converts dp to pixels, rounded to the nearest whole pixel: 35 dp at density 1.5 gives
        /// 52.5 + 0.5 = 53 pixels.
        /// </summary>
        private int Dip2Px(Context context, float dpValue) {
            float scale = context.Resources.DisplayMetrics.Density;
            return (int)((dpValue * scale + 0.5f));
        }
    }
}
