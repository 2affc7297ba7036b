/*
 * Covers the messages and feedback screen with its two filtered lists, sending feedback, browsing
 * the knowledge library and the hourly message poll started by a boot broadcast. Some tests empty
 * the server's messages, feedback or articles first to reach the app's empty-list paths. The poll
 * test uses the phone's simulated clock to step over the hour boundary exactly.
 */
using System;
using System.Linq;
using Canteen.Droid;
using Xunit;

namespace Canteen.Tests
{
    // Messages and feedback, the knowledge library and message notifications.
    public class MessageTests : PhoneTest
    {
        [Fact]
        public void NoticesOpenAndNewFeedbackJoinsTheList()
        {
            LogIn();
            Do(phone.Tap("MessageFeedback"));
            // Loading more on the notice list shows the seeded notices and then the end-of-data
            // toast.
            var screen = Do(phone.More("listview1"));
            Assert.Contains("[0] TextView txtCaption \"本周供餐数据审核结果\"", screen);
            Assert.Contains("toast 没有更多的数据", screen);
            Assert.Contains("您学校有一条供餐上报未通过审核", Do(phone.Item("listview1", 0)));
            Do(phone.Back());
            // The second notice opens a link, so the phone reports an outside app waiting on a
            // VIEW intent.
            Assert.Contains("outside app waiting: android.intent.action.VIEW http://notice.example/guide.html", Do(phone.Item("listview1", 1)));
            Do(phone.Back());
            Assert.Contains("listview2 2 rows", Do(phone.Check("radFilter2")));
            Do(phone.Item("listview2", 0));
            Assert.Equal("MessageFeedbackActivity", phone.ActivityName);
            Assert.Contains("新版本已压缩照片后再上传", Do(phone.Item("listview2", 1)));
            Do(phone.Back());
            Do(phone.Tap("imgSend"));
            Assert.Contains("toast 请输入反馈标题", Do(phone.Tap("btn_feedback")));
            Do(phone.Type("txt_title", "菜单太少"));
            Assert.Contains("toast 请输入反馈内容", Do(phone.Tap("btn_feedback")));
            Do(phone.Type("txt_content", "希望增加菜谱模板"));
            screen = Do(phone.Tap("btn_feedback"));
            // A feedback item sent while its list is already showing is added after the two seeded
            // items, at row 2.
            Assert.Contains("[2] TextView txtCaption \"菜单太少\"", screen);
            Assert.Contains("[2] TextView txtReply \"已提交\"", screen);
            Assert.Contains(server.Feedback, f => f.UserId == 1 && f.FeedbackTitle == "菜单太少" && f.FeedbackContent == "希望增加菜谱模板");
        }

        [Fact]
        public void FeedbackSentFirstJoinsTheEarlierOnesAndRefreshesEmptyTheLists()
        {
            LogIn();
            Do(phone.Tap("MessageFeedback"));
            Do(phone.Tap("imgSend"));
            Do(phone.Type("txt_title", "菜单太少"));
            Do(phone.Type("txt_content", "希望增加菜谱模板"));
            Do(phone.Tap("btn_feedback"));
            var screen = Do(phone.Check("radFilter2"));
            Assert.Contains("listview2 3 rows", screen);
            // When the list is loaded after sending, the new feedback comes first, at row 0.
            Assert.Contains("[0] TextView txtCaption \"菜单太少\"", screen);
            server.Feedback.Clear();
            Assert.Contains("listview2 0 rows", Do(phone.Pull("refresher2")));
            Do(phone.Check("radFilter1"));
            server.Messages.Clear();
            Assert.Contains("listview1 0 rows", Do(phone.Pull("refresher1")));
        }

        [Fact]
        public void EmptyNoticeAndFeedbackListsSaySo()
        {
            server.Messages.Clear();
            server.Feedback.Clear();
            LogIn();
            Assert.Contains("toast 没有新消息", Do(phone.Tap("MessageFeedback")));
            Assert.Contains("toast 暂无数据", Do(phone.Check("radFilter2")));
        }

        [Fact]
        public void LibraryListsCategoriesThenArticlesThenOne()
        {
            // Removing category 2's articles leaves the second library row empty, so opening it
            // shows the no-data toast.
            server.KwInfos.RemoveAll(k => k.WebCategoryId == 2);
            LogIn();
            var screen = Do(phone.Tap("LibraryLayout"));
            Assert.Contains("[1] TextView ListItemCaption \"营养膳食\"", screen);
            Assert.Contains("toast 暂无数据", Do(phone.Item("MainListView", 1)));
            Do(phone.Back());
            screen = Do(phone.Item("MainListView", 0));
            Assert.Contains("TextView Caption \"食品安全\"", screen);
            Assert.Contains("[1] TextView ListItemCaption \"生熟分开\"", screen);
            screen = Do(phone.Item("MainListView", 1));
            Assert.Equal("MessageViewActivity", phone.ActivityName);
            Assert.Contains("生食与熟食的刀具、砧板、容器必须分开使用并标识。", screen);
        }

        [Fact]
        public void BootPollsHourlyAndANotificationOpensMessages()
        {
            // Booted before login: each poll must pick up the session of the user who logs in later.
            Do(phone.BroadcastBoot());
            LogIn();
            // 3599 seconds is one second short of an hour, so no poll has run yet. The next second
            // triggers it.
            Do(phone.Wait(3599));
            Assert.Empty(phone.Notifications);
            Do(phone.Wait(1));
            Assert.Equal(new[] { "本周供餐数据审核结果 | 有一条上报未通过审核，请及时修改", "营养餐上报系统使用说明 | 上报流程与注意事项" }, phone.Notifications);
            Do(phone.Notification(0));
            Assert.Equal("MessageFeedbackActivity", phone.ActivityName);
            // Opening the first notification consumed it, so the next hourly poll lists the
            // remaining one plus the new message.
            server.Messages.Add(new MessageInfo { MessageId = 4, MessageTitle = "新通知", MessageBrief = "简介", CreateDate = DateTime.Now });
            Do(phone.Wait(3600));
            Assert.Equal(new[] { "营养餐上报系统使用说明 | 上报流程与注意事项", "新通知 | 简介" }, phone.Notifications);
        }
    }
}
