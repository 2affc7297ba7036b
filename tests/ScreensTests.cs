/*
 * Checks the main tabs and home tiles, the settings list and its outside-app intents and update
 * check, the list pickers and their returned results, the image viewer and the purchase screen.
 * Several tests start an activity directly with extras through Start instead of navigating to it.
 * Closing such a screen therefore returns to the login screen the app opened at launch.
 */
using System.Collections.Generic;
using Xunit;

namespace Canteen.Tests
{
    // Main tabs and home tiles, settings, pickers, image viewer, purchase screen.
    public class ScreensTests : PhoneTest
    {
        string Start(string activity, params (string, object)[] extras)
        {
            // Extras are copied into a dictionary in order, so a repeated key keeps its last
            // value.
            var d = new Dictionary<string, object>();
            foreach (var (k, v) in extras) d[k] = v;
            return Do(phone.Start(activity, d));
        }

        [Fact]
        public void TabsTilesAndManagementList()
        {
            LogIn();
            Assert.Contains("供餐日期", Do(phone.Check("RadioCanteen")));
            Assert.Contains("ListItemCaption \"菜谱管理\"", Do(phone.Check("RadioCookbook")));
            // The Me tab list has six entries, opened in order by the loop below.
            Assert.Contains("MainListView 6 rows", Do(phone.Check("RadioMe")));
            var screens = new[] { "FeedingActivity", "CalendarActivity", "ClaimLocationActivity", "CookbookActivity", "MaterialActivity", "SettingActivity" };
            for (int i = 0; i < screens.Length; i++)
            {
                Do(phone.Item("MainListView", i));
                Assert.Equal(screens[i], phone.ActivityName);
                Do(phone.Back());
            }
            Do(phone.Check("RadioHome"));
            // Some home tiles switch tabs instead of opening a screen. The cookbook tile opens a
            // screen with no tab checked.
            Assert.Contains("RadioCanteen \"供餐上报\" checked", Do(phone.Tap("FeedingLayout")));
            Do(phone.Check("RadioHome"));
            Assert.Contains("RadioMe \"我的\" checked", Do(phone.Tap("GoodsLayout")));
            Do(phone.Check("RadioHome"));
            var screen = Do(phone.Tap("CookbookLayout"));
            Assert.Contains("ListItemCaption \"原料管理\"", screen);
            Assert.DoesNotContain("checked", screen);
            Assert.Contains("阳光校餐", Do(phone.Check("RadioHome")));
            // Each entry pairs a tile id with the activity it must open, separated by a colon.
            foreach (var tile in new[] { "LibraryLayout:LibraryTypeActivity", "MessageFeedback:MessageFeedbackActivity", "PersonLayout:ProfileActivity",
                "FrameFragment_Left:ProfileActivity", "FrameFragment_Right:SettingActivity" })
            {
                Do(phone.Tap(tile.Split(':')[0]));
                Assert.Equal(tile.Split(':')[1], phone.ActivityName);
                Do(phone.Back());
            }
            Assert.Equal("MainActivity", phone.ActivityName);
        }

        [Fact]
        public void SettingsOpenBrowserDialerAndCheckUpdates()
        {
            Assert.Contains("ListItemValue \"1.0\"", Start("SettingActivity"));
            Assert.Contains("waiting: android.intent.action.VIEW http://privacy.example", Do(phone.Item("MainListView", 0)));
            Do(phone.Back());
            Assert.Contains("waiting: android.intent.action.CALL tel:01000000000", Do(phone.Item("MainListView", 1)));
            Do(phone.Back());
            // Row 4 checks for updates. The server offers a newer version than the installed 1.0.
            Assert.Contains("最新版本：1.1", Do(phone.Item("MainListView", 4)));
            Assert.Contains("VIEW " + server.Version.Url, Do(phone.Button(true)));
            Do(phone.Back());
            // A relative file name cannot be opened as a download address, so the app shows its
            // address error toast.
            server.Version.Url = "Canteen.apk";
            Do(phone.Item("MainListView", 4));
            Do(phone.Button(true));
            Assert.Contains("更新文件地址错误，请手动下载更新。", phone.Toasts);
            // When the server's version equals the installed one, no dialog opens and only the
            // up-to-date toast appears.
            server.Version.Code = 1.0f;
            Do(phone.Item("MainListView", 4));
            Assert.False(phone.DialogOpen);
            Assert.Contains("已经是最新版本", phone.Toasts);
        }

        [Fact]
        public void PickersReturnThePick()
        {
            // The passed Id of 2 preselects row 1, so Ids map to rows starting from 1.
            Assert.Contains("[1] ImageView CheckBoxChecked selected", Start("FeedingModeActivity", ("Id", 2)));
            Assert.Contains("result Ok Mode={\"Id\":1,\"Caption\":\"企业配餐\"", Do(phone.Item("ListView", 0)));
            Start("FeedingTypeActivity");
            Assert.Contains("result Ok Type={\"Id\":3,\"Caption\":\"晚餐\"", Do(phone.Item("listview", 2)));
            Assert.Contains("[1] ImageView CheckBoxChecked selected", Start("ParameterActivity", ("Name", "Gender"), ("Key", "F")));
            Assert.Contains("result Ok Parameter={\"Key\":\"M\"", Do(phone.Item("listview", 0)));
            // Without a Key, nothing is preselected.
            Assert.DoesNotContain("selected", Start("ParameterActivity", ("Name", "Gender")));
            Do(phone.Back());
            // In multiple-choice mode "a" starts checked. The two taps uncheck "a" and check "b",
            // so only "b" is returned.
            Start("ParameterActivity", ("Name", "Choice"), ("Multiple", true), ("Ids", "a"), ("Json", "[{\"Key\":\"a\",\"Caption\":\"A\"},{\"Key\":\"b\",\"Caption\":\"B\"}]"));
            Do(phone.Item("listview", 0));
            Do(phone.Item("listview", 1));
            Assert.Contains("result Ok Models=[{\"Key\":\"b\"", Do(phone.Tap("lblOk")));
            // Level 3, with a province and a city code, lists that city's districts.
            Assert.Contains("东城区", Start("AreaActivity", ("Level", 3), ("Area1", "110000"), ("Area2", "110100")));
            Assert.Contains("result Ok Model={\"ParamId\":0,\"ParamCode\":\"110102\"", Do(phone.Item("Area", 1)));
        }

        [Fact]
        public void ImageViewerPagesWithDotsAndClosesOnTap()
        {
            var screen = Start("ImageSwitchActivity", ("Urls", new[] { "http://service.example/Upload/rice.jpg", "http://service.example/Upload/pork.jpg" }),
                ("ThumbnailUrls", new[] { "http://service.example/Upload/thum_rice.jpg", "http://service.example/Upload/thum_pork.jpg" }), ("Index", 1));
            // Index 1 opens on the second of the two pages, and the second dot is the focused one.
            Assert.Contains("page 1 of 2\n  [1] ImageView image 240x180", screen);
            Assert.Contains("bg page_indicator\nImageView bg page_indicator_focused", screen);
            // Paging to 0 moves the focus to the first dot.
            Assert.Contains("bg page_indicator_focused\nImageView bg page_indicator\n", Do(phone.Page("viewpager", 0)));
            Do(phone.Item("viewpager", 0));
            // A tap closes the viewer. It was started directly, so the login screen underneath
            // shows again.
            Assert.Equal("LoginActivity", phone.ActivityName);
        }

        [Fact]
        public void PurchaseScreenHasCaptionBarAndLeftCloses()
        {
            Assert.Contains("Button Left \"返回\" bg btn_left", Start("FeedingPurchaseActivity"));
            Do(phone.Tap("Left"));
            // The left caption button closes the screen in the same way and returns to login.
            Assert.Equal("LoginActivity", phone.ActivityName);
        }
    }
}
