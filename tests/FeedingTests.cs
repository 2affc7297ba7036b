/*
 * Drives the app through the scripted phone and the server that the PhoneTest base provides, then
 * asserts on screen dumps, on toasts and on the claims the server ends up holding. Small helpers
 * wrap the repeated gestures: Me logs in and opens one Me-tab entry, Pick and Choose fill a date
 * or list picker, Toast returns only the toasts a single action raised, and Shot and AddPhoto
 * supply photos whose file dates the app checks against the meal day. Several tests redate,
 * approve, add or clear server claims before acting. Row re-sorts the claims on every call, so it
 * always reflects those changes.
 */
using System;
using System.IO;
using System.Linq;
using Canteen.Droid;
using Newtonsoft.Json;
using Xunit;

namespace Canteen.Tests
{
    // Reporting a meal (home tab and report screens), no-meal reports, the reports list, calendar, statistics.
    public class FeedingTests : PhoneTest
    {
        /// <summary>
        /// A static readonly field is set once, when the type initialises, so every test in a run
        /// compares against the same day even if the run crosses midnight.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// Single throws unless exactly one claim has the id, so a test fails at once if an earlier
        /// step removed or duplicated a seeded claim.
        /// </summary>
        ClaimInfo Seed(int id) => server.Claims.Single(c => c.ClaimId == id);

        /// <summary>The row of a claim in the lists, which the server orders by date, newest first.</summary>
        int Row(int id) => server.Claims.Where(c => c.OrganizationId == 1).OrderByDescending(c => c.ClaimDate).ThenByDescending(c => c.ClaimId).ToList().FindIndex(c => c.ClaimId == id);

        /// <summary>
        /// Returns the screen after tapping the given entry of the Me tab's MainListView. According
        /// to ScreensTests, row 0 opens FeedingActivity (the reports list), row 1 CalendarActivity
        /// and row 2 ClaimLocationActivity (the statistics).
        /// </summary>
        string Me(int row)
        {
            LogIn();
            Do(phone.Check("RadioMe"));
            return Do(phone.Item("MainListView", row));
        }

        /// <summary>The toast the action raised, or null.</summary>
        string Toast(Func<string> action)
        {
            // The count taken before the action lets older toasts be skipped. Only the last new
            // toast is returned, and null when the action raised none, which is how AddPhoto
            // signals that a photo was accepted.
            var n = phone.Toasts.Count;
            Do(action());
            return phone.Toasts.Skip(n).LastOrDefault();
        }

        void Pick(string id, DateTime date)
        {
            // The picker answers the field that was just tapped, so the tap has to come before
            // phone.Date.
            Do(phone.Tap(id));
            Do(phone.Date(date));
        }

        void Choose(string id, int row)
        {
            // Every picker these tests open names its list "listview", so only the row changes
            // between calls.
            Do(phone.Tap(id));
            Do(phone.Item("listview", row));
        }

        /// <summary>A photo whose file is dated on the given day (the app compares the file's date with the meal day).</summary>
        string Shot(DateTime day, string name)
        {
            var file = Photo(name);
            // Noon keeps the timestamp well inside the given day, so the app's same-day check sees
            // the intended date.
            File.SetLastWriteTime(file, day.AddHours(12));
            return file;
        }

        /// <summary>Taps the add tile, takes the photo with the camera (or the gallery) and returns the toast.</summary>
        string AddPhoto(string grid, int tile, string file, bool camera = true)
        {
            // Callers pass the current photo count as the tile, because the add tile sits after
            // the photos already chosen: with two photos, tile 2 is the add tile.
            Do(phone.Item(grid, tile));
            // The flag is inverted: the default camera path presses Button(false), and the gallery
            // path presses Button(true).
            Do(phone.Button(!camera));
            // The app runs its date and count checks when it handles the returned photo, so the
            // toast captured here is the verdict on that photo.
            return Toast(() => phone.Result(true, file));
        }

        [Fact]
        public void HomeTabReportsAMealWithThreeToSixPhotos()
        {
            LogIn();
            Do(phone.Check("RadioCanteen"));
            // The date is checked first, before any other field is filled in.
            Assert.Equal("请选择日期", Toast(() => phone.Tap("NextLayout")));
            Pick("DateLayout", Today);
            Choose("TypeLayout", 0);
            Choose("ModeLayout", 0);
            Do(phone.Type("Number", "800"));
            var photo = Photo();
            // i == 0 sends the first photo through the camera and the second through the gallery,
            // so both sources are exercised.
            for (int i = 0; i < 2; i++) AddPhoto("GridView", i, photo, i == 0);
            // Two photos are below the minimum of three.
            Assert.Equal("请至少上传3张图片", Toast(() => phone.Tap("NextLayout")));
            // Tiles 2 to 6 add five more, for seven photos in total, one over the limit of six.
            for (int i = 2; i < 7; i++) AddPhoto("GridView", i, photo);
            Assert.Equal("至多上传6张图片", Toast(() => phone.Tap("NextLayout")));
            Do(phone.Item("GridView", 0));
            // Tapping photo tile 0 and answering with Button(false) removes that photo: 7 photos
            // become 6, and with the add tile the grid shows 7 rows.
            Assert.Contains("GridView 7 rows", Do(phone.Button(false)));
            Do(phone.Tap("NextLayout"));
            Assert.Equal("FeedingCompanyActivity", phone.ActivityName);
            Assert.Contains("listview 1 rows", Do(phone.Tap("Add")));
            // The menus are set aside so that a refresh against an empty server can be checked,
            // then put back along with a new Business soup menu for organisation 1.
            var menus = server.Menus.ToList();
            server.Menus.Clear();
            Assert.Contains("listview 0 rows", Do(phone.Pull("refresher")));
            server.Menus.AddRange(menus);
            server.Menus.Add(new MenuInfo { MenuId = 9, OrganizationId = 1, FoodMethodCode = "Business", MenuTypeCode = "Soup", MenuName = "紫菜汤", Items = new System.Collections.Generic.List<MenuDetailInfo>() });
            Do(phone.Pull("refresher"));
            Do(phone.Item("listview", 0));
            // Two menu rows are selected, and they become the two dishes asserted on the sent
            // claim.
            Do(phone.Item("listview", 1));
            Assert.Contains("feeding_company_icon_03", Do(phone.Tap("llComplete")));
            // A lone decimal point in a count, a price or a weight counts as 0.
            foreach (var box in new[] { "Number", "Amount", "Number#1" })
                Assert.DoesNotContain("app error", Do(phone.Type(box, ".")));
            Do(phone.Type("Number#1", "100"));
            Do(phone.Type("Number", "800"));
            Do(phone.Type("Number#2", "800"));
            Do(phone.Type("Amount#1", "0.5"));
            // Reporting is refused while one dish still lacks a price. The next line supplies it.
            Assert.Equal("请输入营养米饭的单价", Toast(() => phone.Tap("Reported")));
            Do(phone.Type("Amount", "1.5"));
            // A photo dialog closed without a choice leaves no dish waiting: the photo goes to the dish that asked.
            Do(phone.Tap("Image"));
            Do(phone.Back());
            Do(phone.Tap("Image#1"));
            Do(phone.Button(false));
            Do(phone.Result(true, photo));
            Do(phone.Tap("Image"));
            Do(phone.Button(false));
            Do(phone.Result(true, photo));
            // A photo changed after the server's confirmation prompt is the one sent.
            Seed(3).ClaimDate = Seed(3).ClaimEndDate = Today;
            // Moving claim 3 to today makes the server warn that a breakfast for today already
            // exists. Button(true) declines the prompt and leaves the form open.
            Assert.Contains("已经上报过早餐", Do(phone.Tap("Reported")));
            Do(phone.Button(true));
            // A 128x96 photo can be told apart after upload: it arrives 32 pixels wide, so the
            // width check proves this photo, scaled down, was sent instead of the earlier one.
            var big = Photo("big.jpg", 128, 96);
            Do(phone.Tap("Image"));
            Do(phone.Button(false));
            Do(phone.Result(true, big));
            Do(phone.Tap("Reported"));
            Assert.Equal("上报成功", Toast(() => phone.Button(false)));
            Assert.Equal("MainActivity", phone.ActivityName);
            var claim = server.Claims.Last();
            Assert.Equal(("Breakfast", "Business", 800, Today), (claim.FoodTypeCode, claim.FoodMethodCode, claim.PeopleQty, claim.ClaimDate));
            // All six grid photos must exist among the server's stored images, counted by distinct
            // name.
            Assert.Equal(6, claim.Images.Select(m => m.ImageName).Where(server.Images.ContainsKey).Distinct().Count());
            Assert.Equal(2, claim.Menus.Count);
            var menu = claim.Menus[0];
            Assert.Equal(("Staple", 800, 1.5m), (menu.MenuTypeCode, menu.MenuQty, menu.MenuRealPrice));
            Assert.Contains(Path.GetFileName(menu.MenuImgUrl), server.Images.Keys);
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(server.Images[Path.GetFileName(menu.MenuImgUrl)])))
                Assert.Equal(32, image.Width);
            Assert.Contains(Path.GetFileName(claim.Menus[1].MenuImgUrl), server.Images.Keys);

            // Goes from the home form to the dish screen, adds the first menu and sets its
            // quantity. The dish is entered again after each date change.
            void Dish()
            {
                Do(phone.Tap("NextLayout"));
                Do(phone.Tap("btn_add"));
                Do(phone.Item("listview", 0));
                Do(phone.Tap("llComplete"));
                Do(phone.Type("txt_qty", "800"));
            }
            // Mode row 1 switches the method from Business to Carteen, as the final assertion
            // shows.
            Choose("ModeLayout", 1);
            // Sixteen days back is one day past the limit.
            // ReportScreenRefusesBadDatesPhotosAndDiners shows that fifteen days is accepted.
            Pick("DateLayout", Today.AddDays(-16));
            Dish();
            Assert.Equal("供餐日期不能早于15天。", Toast(() => phone.Tap("btn_report")));
            Do(phone.Back());
            Pick("DateLayout", Today);
            Dish();
            // Breakfast for today now exists on the server, so the same prompt appears. This time
            // Button(false) confirms it.
            Assert.Contains("已经上报过早餐", Do(phone.Tap("btn_report")));
            Assert.Equal("上报成功", Toast(() => phone.Button(false)));
            claim = server.Claims.Last();
            // The six grid photos stayed in the form after the first report and go with the second
            // claim too.
            Assert.Equal(("Carteen", 6), (claim.FoodMethodCode, claim.Images.Count(m => server.Images.ContainsKey(m.ImageName))));
        }

        [Fact]
        public void ReportScreenAddsAndEditsAClaimWithTheServersConfirmation()
        {
            var day = Today.AddDays(-2);
            // Claim 2 is moved to the meal day so that the report triggers the server's
            // existing-lunch prompt.
            Seed(2).ClaimDate = Seed(2).ClaimEndDate = day;
            Me(0);
            Do(phone.Tap("btnAdd"));
            Pick("txtCalendarSelect", day);
            var photo = Shot(day, "meal.jpg");
            // One gallery photo and one camera photo, which meets this screen's minimum of two.
            AddPhoto("gridview", 0, photo, false);
            AddPhoto("gridview", 1, photo);
            Choose("txtTypeSelect", 1);
            Choose("txtModeSelect", 1);
            Do(phone.Type("txtNumber", "500"));
            Do(phone.Tap("txtNext"));
            // Going back from the next screen and forward again has to keep the form as it was
            // entered.
            Do(phone.Back());
            Do(phone.Tap("txtNext"));
            Assert.Equal("FeedingCanteenActivity", phone.ActivityName);
            Assert.Contains("listview 2 rows", Do(phone.Tap("btn_add")));
            Do(phone.Item("listview", 0));
            Do(phone.Tap("llComplete"));
            // A lone decimal point in a count, a price or a weight counts as 0.
            foreach (var box in new[] { "txt_qty", "txt_price_qty", "txt_weight_qty" })
                Assert.DoesNotContain("app error", Do(phone.Type(box, ".")));
            Do(phone.Type("txt_price_qty", "28"));
            Do(phone.Type("txt_weight_qty", "150"));
            Do(phone.Type("txt_qty", "500"));
            // Unit row 1 is the measure name that the material asserts on the sent claim.
            Choose("txt_price_unit", 1);
            // A dish photo gone by the time of the report ends it with the error, and it can be sent again.
            var dish = Shot(day, "dish.jpg");
            Do(phone.Tap("txtImage"));
            Do(phone.Button(true));
            Do(phone.Result(true, dish));
            // The file is removed after it was picked, so the missing file is only found when the
            // report is built.
            File.Delete(dish);
            Assert.Contains("dish.jpg", Toast(() => phone.Tap("btn_report")));
            Assert.False(phone.DialogOpen);
            // First a photo dated now is tried and refused for a day two days back. Then the
            // meal-day photo from the gallery is accepted with no toast.
            foreach (var (file, toast, gallery) in new[] { (Photo("now.jpg"), "照片拍摄日期必须与供餐日期一致", false), (photo, null, true) })
            {
                Do(phone.Tap("txtImage"));
                Do(phone.Button(gallery));
                Assert.Equal(toast, Toast(() => phone.Result(true, file)));
            }
            var count = server.Claims.Count;
            Assert.Contains(day.ToString("yyyy-MM-dd") + "已经上报过午餐", Do(phone.Tap("btn_report")));
            Do(phone.Button(true));
            // Declining the prompt with Button(true) sends nothing, so the claim count is
            // unchanged.
            Assert.Equal(count, server.Claims.Count);
            // A photo changed after the server's confirmation prompt is the one sent.
            var big = Photo("big.jpg", 128, 96);
            // The new photo gets the meal day's date so that it passes the same-day check.
            File.SetLastWriteTime(big, day.AddHours(12));
            Do(phone.Tap("txtImage"));
            Do(phone.Button(true));
            Do(phone.Result(true, big));
            Do(phone.Tap("btn_report"));
            Assert.Equal("上报成功", Toast(() => phone.Button(false)));
            Assert.Contains("[0] TextView txtPeopleQty \"500人\"", phone.Screen());
            var claim = server.Claims.Last();
            // Type row 1 is Lunch and mode row 1 is Carteen. The two photos are the ones chosen
            // before the first screen.
            Assert.Equal(("Lunch", "Carteen", day, 2), (claim.FoodTypeCode, claim.FoodMethodCode, claim.ClaimDate, claim.Images.Count));
            var menu = claim.Menus.Single();
            Assert.Equal(("Meat", 500, "斤"), (menu.MenuTypeCode, menu.MenuQty, menu.Materials[0].MaterialPriceMeasureName));
            Assert.Contains(Path.GetFileName(menu.MenuImgUrl), server.Images.Keys);
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(server.Images[Path.GetFileName(menu.MenuImgUrl)])))
                Assert.Equal(32, image.Width);

            // Opening the new report from the list shows its two photos plus the add tile, which
            // is 3 rows.
            Assert.Contains("gridview 3 rows", Do(phone.Item("FeedingReadyListView", 0)));
            Do(phone.Type("txtNumber", "450"));
            // Changing the diner count to 450 leaves the dish quantity at 500 on the next screen.
            Assert.Contains("txt_qty \"500\"", Do(phone.Tap("txtNext")));
            Assert.Contains("已经上报过午餐", Do(phone.Tap("btn_report")));
            Assert.Equal("上报成功", Toast(() => phone.Button(false)));
            Assert.Contains("[0] TextView txtPeopleQty \"450人\"", phone.Screen());
            // Editing an existing report replaces it and adds no claim: the count is still the one
            // from before the first report plus one.
            Assert.Equal(count + 1, server.Claims.Count);
            claim = server.Claims.Single(c => c.ClaimId == claim.ClaimId);
            // Nothing was picked again while editing, so the photo count and the dish image URL
            // are those of the first send.
            Assert.Equal((450, 2, menu.MenuImgUrl), (claim.PeopleQty, claim.Images.Count, claim.Menus.Single().MenuImgUrl));
        }

        [Fact]
        public void ReportScreenRefusesBadDatesPhotosAndDiners()
        {
            Me(0);
            Do(phone.Tap("btnAdd"));
            var today = Photo();
            // A photo is refused until a date is chosen.
            Assert.Equal("请先选择供餐日期", AddPhoto("gridview", 0, today));
            Assert.Equal("请选择日期", Toast(() => phone.Tap("txtNext")));
            // The date checks run from the boundaries inward: 16 days back is refused, 15 days
            // back passes and the type check follows, and tomorrow is refused as a future date.
            Pick("txtCalendarSelect", Today.AddDays(-16));
            Assert.Equal("供餐日期不能早于15天。", Toast(() => phone.Tap("txtNext")));
            Pick("txtCalendarSelect", Today.AddDays(-15));
            Assert.Equal("请选择供餐类型", Toast(() => phone.Tap("txtNext")));
            Pick("txtCalendarSelect", Today.AddDays(1));
            Assert.Equal("供餐日期大于当前日期。", Toast(() => phone.Tap("txtNext")));
            var day = Today.AddDays(-1);
            Pick("txtCalendarSelect", day);
            Assert.Equal("照片拍摄日期必须与供餐日期一致", AddPhoto("gridview", 0, today, false));
            // A photo dated on the chosen day raises no toast, so null means it was accepted.
            Assert.Null(AddPhoto("gridview", 0, Shot(day, "day.jpg")));
            Choose("txtTypeSelect", 0);
            Choose("txtModeSelect", 1);
            // Zero, a fraction and 3000000000, which is above Int32.MaxValue (2147483647), are all
            // refused as a diner count.
            foreach (var number in new[] { "0", "1.5", "3000000000" })
            {
                Do(phone.Type("txtNumber", number));
                Assert.Equal("请正确输入用餐人数", Toast(() => phone.Tap("txtNext")));
            }
            Do(phone.Type("txtNumber", "10"));
            Assert.Equal("请至少上传2张图片", Toast(() => phone.Tap("txtNext")));
            // Six more photos after the first one make seven, one over the limit.
            for (int i = 1; i < 7; i++) AddPhoto("gridview", i, Shot(day, "day.jpg"));
            Assert.Equal("至多上传6张图片", Toast(() => phone.Tap("txtNext")));
            Do(phone.Tap("txtCalendarSelect"));
            // Choosing another date clears the photos, leaving only the add tile.
            Assert.Contains("gridview 1 rows", Do(phone.Date(Today)));
        }

        [Fact]
        public void NoMealReportChecksDatesAndMemoThenAddsAndEdits()
        {
            Me(0);
            Do(phone.Tap("btnBlank"));
            Assert.Equal("请选择开始日期", Toast(() => phone.Tap("btnReport")));
            // The cases run in order and each one builds on the last. Start 16 days back is
            // refused. Start 3 days back is kept, so the missing end date is reported next. End 16
            // days back is too old. End 4 days back is before the start. End 2 days back is valid,
            // so the missing memo comes last.
            foreach (var (id, days, toast) in new[] { ("btnDate", -16, "开始日期不能早于15天。"), ("btnDate", -3, "请选择结束日期"),
                ("btnEndDate", -16, "结束日期不能早于15天。"), ("btnEndDate", -4, "结束日期不能早于开始日期"), ("btnEndDate", -2, "请填写备注说明") })
            {
                Pick(id, Today.AddDays(days));
                Assert.Equal(toast, Toast(() => phone.Tap("btnReport")));
            }
            Do(phone.Type("txtContent", "停水"));
            var sessions = server.Sessions.ToList();
            // Emptying the server's sessions makes the request fail as an expired login. The saved
            // sessions are put back so the retry succeeds.
            server.Sessions.Clear();
            Assert.Equal("登录已失效，请重新登录", Toast(() => phone.Tap("btnReport")));
            foreach (var session in sessions) server.Sessions.Add(session.Key, session.Value);
            Assert.Equal("上报成功", Toast(() => phone.Tap("btnReport")));
            Assert.Contains($"[0] TextView txtDate \"{Today.AddDays(-3):yyyy-MM-dd} 至 {Today.AddDays(-2):yyyy-MM-dd}\"", phone.Screen());
            var claim = server.Claims.Last();
            // A no-meal report carries zero diners, the memo and the chosen end date.
            Assert.Equal((0, "停水", Today.AddDays(-2)), (claim.PeopleQty, claim.ClaimMemo, claim.ClaimEndDate));

            // Opening the report from the list shows its memo again, and a second send updates the
            // same claim.
            Assert.Contains("txtContent \"停水\"", Do(phone.Item("FeedingReadyListView", 0)));
            Do(phone.Type("txtContent", "停水停电"));
            Assert.Equal("上报成功", Toast(() => phone.Tap("btnReport")));
            Assert.Contains("[0] TextView txtFoodType \"备注：停水停电\"", phone.Screen());
            Assert.Equal("停水停电", server.Claims.Single(c => c.ClaimId == claim.ClaimId).ClaimMemo);

            var admin = server.Users.Single(u => u.UserCode == "admin");
            // Posting a claim that has only a date straight to the server shows the server itself
            // requires the memo, not only the app.
            var answer = server.Execute("AddClaim", JsonConvert.SerializeObject(new { admin.UserId, admin.UserSession, Claim = new { ClaimDate = Today } }));
            Assert.Contains("请填写备注说明", answer);
        }

        [Fact]
        public void ReportsListOpensClaimsAndDeletesAllButApprovedOnes()
        {
            var screen = Me(0);
            // Four seeded claims for organisation 1 fill the list. Row converts each claim id into
            // its place in that list.
            Assert.Contains("FeedingReadyListView 4 rows", screen);
            Assert.Contains("审核回复：照片不清晰，请重新上传", screen);
            Assert.Contains("备注：学校运动会，停课两天", screen);
            Assert.Contains("txtContent \"学校运动会，停课两天\"", Do(phone.Item("FeedingReadyListView", Row(4))));
            Do(phone.Back());
            Assert.Contains("txtNumber \"820\"", Do(phone.Item("FeedingReadyListView", Row(1))));
            Do(phone.Back());
            foreach (var (button, activity) in new[] { ("btnAdd", "FeedingReportActivity"), ("btnBlank", "FeedingBlankActivity") })
            {
                Do(phone.Tap(button));
                Assert.Equal(activity, phone.ActivityName);
                Do(phone.Back());
            }
            Do(phone.Hold("FeedingReadyListView", Row(3)));
            // A long press on claim 3's row opens no dialog.
            Assert.False(phone.DialogOpen);
            Do(phone.Hold("FeedingReadyListView", Row(1)));
            // Backing out of the delete dialog keeps claim 1, as the id check below shows.
            Do(phone.Back());
            // Status 2 marks claim 2 as approved, and the server refuses to delete it.
            Seed(2).Status = 2;
            Do(phone.Hold("FeedingReadyListView", Row(2)));
            Assert.Equal("已审核通过的上报不能删除", Toast(() => phone.Button(false)));
            Do(phone.Hold("FeedingReadyListView", Row(4)));
            Assert.DoesNotContain("停课两天", Do(phone.Button(false)));
            Assert.Contains("FeedingReadyListView 3 rows", phone.Screen());
            // Only claim 4 was deleted.
            Assert.Equal(new[] { 1, 2, 3 }, server.Claims.Where(c => c.OrganizationId == 1).Select(c => c.ClaimId).OrderBy(i => i));
            // A refresh while a delete is pending: the answer removes its report from the new rows.
            Do(phone.Hold("FeedingReadyListView", Row(1)));
            Assert.Contains("FeedingReadyListView 2 rows", Late(() => phone.Button(false), () => phone.Pull("Refresher")));
        }

        [Fact]
        public void ReportsListPagesAndRefreshes()
        {
            Assert.Contains("FeedingReadyListView 4 rows", Me(0));
            // The four seeded claims fit on one page, so loading more reports that there is no
            // more data.
            Assert.Equal("没有更多的数据", Toast(() => phone.More("FeedingReadyListView")));
            // Eight older claims, dated 30 to 37 days back, sort after the seeded four. That gives
            // 12 in total.
            for (int i = 0; i < 8; i++)
                server.Claims.Add(new ClaimInfo { ClaimId = 100 + i, OrganizationId = 1, ClaimDate = Today.AddDays(-30 - i), FoodTypeName = "午餐", PeopleQty = 100, Status = 1 });
            // A refresh shows the first page of 10 rows, and loading more adds the remaining 2.
            Assert.Contains("FeedingReadyListView 10 rows", Do(phone.Pull("Refresher")));
            Assert.Contains("FeedingReadyListView 12 rows", Do(phone.More("FeedingReadyListView")));
            Assert.Equal("没有更多的数据", Toast(() => phone.More("FeedingReadyListView")));
            // A refresh goes back to the first page of 10.
            Assert.Contains("FeedingReadyListView 10 rows", Do(phone.Pull("Refresher")));
            var sessions = server.Sessions.ToList();
            server.Sessions.Clear();
            Assert.Equal("登录已失效，请重新登录", Toast(() => phone.More("FeedingReadyListView")));
            foreach (var session in sessions) server.Sessions.Add(session.Key, session.Value);
            // A new report adds a row, so the end of the list loads again: the page that failed.
            Do(phone.Tap("btnBlank"));
            Pick("btnDate", Today);
            Pick("btnEndDate", Today);
            Do(phone.Type("txtContent", "停水"));
            Do(phone.Tap("btnReport"));
            // Today minus 37 days is the oldest added claim (i = 7), so its presence proves the
            // last page loaded.
            Assert.Contains($"\"{Today.AddDays(-37):yyyy-MM-dd}\"", Do(phone.More("FeedingReadyListView")));
            server.Claims.Clear();
            // An empty server gives the no-data toast and an empty list.
            Assert.Equal("暂无数据", Toast(() => phone.Pull("Refresher")));
            Assert.Contains("FeedingReadyListView 0 rows", phone.Screen());
        }

        [Fact]
        public void CalendarColoursDaysByStatusAndOpensTheirReports()
        {
            // Calendar cells are labelled by day number, so a claim's cell is found from the day
            // of its date.
            string Day(int id) => Seed(id).ClaimDate.Day.ToString();
            var screen = Me(1);
            Assert.Contains(Today.ToString("yyyy年MM月"), screen);
            // Each seeded claim's day has its own background. Claim 4 spans two days, and both its
            // first and its last day are marked absent.
            foreach (var (day, art) in new[] { (Day(1), "FeedingFalse"), (Day(2), "FeedingTrue"), (Day(3), "FeedingAddTrue"), (Day(4), "FeedingAbsent"), (Seed(4).ClaimEndDate.Day.ToString(), "FeedingAbsent") })
                Assert.Contains($"TextView \"{day}\" bg {art}", screen);
            Assert.Contains("txtNumber \"820\"", Do(phone.Tap(Day(1))));
            Do(phone.Back());
            // A day with no report opens a new report screen with that date filled in.
            Assert.Contains($"txtDate \"{Today:yyyy-MM-dd}\"", Do(phone.Tap(Today.Day.ToString())));
            Assert.Equal("FeedingReportActivity", phone.ActivityName);
            Do(phone.Back());
            var start = Day(4);
            var end = Seed(4).ClaimEndDate;
            Do(phone.Tap(start));
            Assert.Equal("FeedingBlankActivity", phone.ActivityName);
            // Setting the start to the old end date shrinks the no-meal span to that single day.
            Pick("btnDate", end);
            Assert.Equal("上报成功", Toast(() => phone.Tap("btnReport")));
            screen = phone.Screen();
            // The old start day loses its mark, while the end day stays marked absent.
            Assert.Contains($"TextView \"{start}\" bg FeedingUnSet", screen);
            Assert.Contains($"TextView \"{end.Day}\" bg FeedingAbsent", screen);
            // Left goes back one month. Right twice goes from there to next month.
            Assert.Contains(Today.AddMonths(-1).ToString("yyyy年MM月"), Do(phone.Tap("img_left")));
            Do(phone.Tap("img_right"));
            screen = Do(phone.Tap("img_right"));
            Assert.Contains(Today.AddMonths(1).ToString("yyyy年MM月"), screen);
            // A blank cell before the 1st or after the last day opens nothing (a month without one is followed by one with).
            if (!screen.Contains("TextView bg FeedingUnSet")) Do(phone.Tap("img_right"));
            // The tap helper returns a message instead of a screen when the cell opens nothing,
            // and the calendar stays open.
            Assert.Equal("#1 does nothing on a tap", phone.Tap("#1"));
            Assert.Equal("CalendarActivity", phone.ActivityName);
        }

        [Fact]
        public void StatisticsDrillDownToAClaimShownReadOnly()
        {
            // Statistics list provinces first and drill down one level per tap.
            var screen = Me(2);
            Assert.Contains("\"北京市\"", screen);
            Assert.Contains("\"上海市\"", screen);
            Assert.Equal("没有更多的数据", Toast(() => phone.More("MainListView")));
            // Row 0 at each level leads to the next level's caption, down to the school.
            foreach (var name in new[] { "市辖区", "东城区", "实验小学" })
                Assert.Contains($"[0] TextView ListItemCaption \"{name}\"", Do(phone.Item("MainListView", 0)));
            // At school level the rows are that school's claims, summarised by date, meal type and
            // diners.
            Assert.Contains($"\"{Seed(1).ClaimDate:yyyy-MM-dd} 午餐 820人\"", Do(phone.Item("MainListView", 0)));
            var claims = server.Claims.ToList();
            server.Claims.Clear();
            // With no claims the refresh shows the no-data toast and an empty list.
            Assert.Equal("暂无数据", Toast(() => phone.Pull("MainRefresher")));
            Assert.Contains("MainListView 0 rows", phone.Screen());
            server.Claims.AddRange(claims);
            Assert.Contains("MainListView 4 rows", Do(phone.Pull("MainRefresher")));
            // Row orders claims the same way this list does, so it finds claim 1 here too.
            Do(phone.Item("MainListView", Row(1)));
            Assert.Equal("FeedingReportActivity", phone.ActivityName);
            // The claim's dish quantity is carried through to the dish screen.
            Assert.Contains("txt_qty \"820\"", Do(phone.Tap("txtNext")));
            Assert.NotNull(phone.Tap("btn_report"));
        }
    }
}
