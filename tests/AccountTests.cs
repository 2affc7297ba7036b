/*
 * Drives the account screens through the simulated phone: login, the profile that a new account
 * must finish, the gender and avatar pickers, password change and the school form. Each step
 * passes through Do, and refusals are read back through Toast. The test then checks the server's
 * Users, Sessions, Images and Organizations collections to confirm what was stored. The tests rely
 * on accounts named admin and newuser, and on organization 1, existing before they start.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Canteen.Tests
{
    // Login refusals and the unfinished profile; profile, password and school screens.
    public class AccountTests : PhoneTest
    {
        /// <summary>
        /// Returns the last entry of phone.Toasts after the step, or null when that list is empty,
        /// so each call should follow a step expected to toast.
        /// </summary>
        string Toast(string error)
        {
            Do(error);
            return phone.Toasts.LastOrDefault();
        }

        /// <summary>
        /// Blank fields are refused on the client, account first and then password. A wrong
        /// password and an unknown account get the same text.
        /// </summary>
        [Fact]
        public void LoginRefusesEmptyFieldsAndShowsTheServersText()
        {
            Assert.Equal("请输入账号", Toast(phone.Tap("btnLogin")));
            Do(phone.Type("txtAccount", "admin"));
            Assert.Equal("请输入密码", Toast(phone.Tap("btnLogin")));
            Do(phone.Type("txtPassword", "654321"));
            Assert.Equal("用户名或密码错误", Toast(phone.Tap("btnLogin")));
            Do(phone.Type("txtAccount", "nobody"));
            Assert.Equal("用户名或密码错误", Toast(phone.Tap("btnLogin")));
            // The screen stays on the login page, and the empty Sessions collection shows no
            // refused attempt opened a session.
            Assert.Equal("LoginActivity", phone.ActivityName);
            Assert.Empty(server.Sessions);
        }

        [Fact]
        public void UnfinishedProfileCannotBeLeftUntilSaved()
        {
            // An account whose profile is unfinished lands on ProfileActivity instead of the main
            // screen.
            LogIn("newuser");
            Assert.Equal("ProfileActivity", phone.ActivityName);
            Assert.Equal("请完善个人信息", Toast(phone.Back()));
            Assert.Equal("请完善个人信息", Toast(phone.Tap("Back")));
            // Closing the gender picker with the back key must also leave the profile open.
            Do(phone.Tap("GenderView"));
            Do(phone.Back());
            Assert.Equal("ProfileActivity", phone.ActivityName);
            Do(phone.Tap("Avatar"));
            Do(phone.Button(true));
            // A cancelled first result abandons the avatar pick without leaving the screen.
            Do(phone.Result(false));
            Assert.Equal("ProfileActivity", phone.ActivityName);
            Do(phone.Tap("Avatar"));
            Do(phone.Button(true));
            // An accepted photo is followed by a second result, the crop, which is accepted here
            // and cancelled in the next round.
            Do(phone.Result(true, Photo()));
            Do(phone.Result(true));
            Do(phone.Tap("Avatar"));
            Do(phone.Button(true));
            Do(phone.Result(true, Photo()));
            Do(phone.Result(false));
            Assert.Equal("ProfileActivity", phone.ActivityName);
            // Checks run name, then mobile presence, then format. A seven-digit number fails the
            // format check and the eleven-digit one passes.
            Assert.Equal("请输入姓名", Toast(phone.Tap("Save")));
            Do(phone.Type("Name", "李华"));
            Assert.Equal("请输入手机号码", Toast(phone.Tap("Save")));
            Do(phone.Type("Mobile", "1391234"));
            Assert.Equal("手机号码格式不正确", Toast(phone.Tap("Save")));
            Do(phone.Type("Mobile", "13912345678"));
            // A successful save goes to the main screen with the home tab checked, and the server
            // marks the profile finished.
            Assert.Contains("RadioHome \"首页\" checked", Do(phone.Tap("Save")));
            var user = server.Users.Single(u => u.UserCode == "newuser");
            Assert.Equal(1, user.FinishProfile);
            Assert.Equal("李华", user.UserName);
            Assert.Equal("13912345678", user.UserMobile);
        }

        [Fact]
        public void ProfileSavesGenderAndCroppedAvatarShownAfterNextLogin()
        {
            LogIn();
            Do(phone.Tap("PersonLayout"));
            Do(phone.Tap("GenderView"));
            // Row 1 of the gender list shows 女 and is stored as code F.
            Assert.Contains("Gender \"女\"", Do(phone.Item("listview", 1)));
            Do(phone.Tap("Avatar"));
            Do(phone.Button(false));
            // Either avatar source passes through the crop step before the image appears. The
            // second pick, 30x20, replaces the first.
            Assert.Contains("CROP", Do(phone.Result(true, Photo())));
            Assert.Contains("Avatar image 64x48", Do(phone.Result(true)));
            var gallery = Photo("gallery.jpg", 30, 20);
            Do(phone.Tap("Avatar"));
            Do(phone.Button(true));
            Assert.Contains("CROP", Do(phone.Result(true, gallery)));
            Assert.Contains("Avatar image 30x20", Do(phone.Result(true)));
            Do(phone.Type("Email", "li@mail.example"));
            Do(phone.Tap("Save"));
            Assert.Equal("MainActivity", phone.ActivityName);
            var admin = server.Users.Single(u => u.UserCode == "admin");
            Assert.Equal("F", admin.GenderCode);
            Assert.Equal("li@mail.example", admin.UserEmail);
            // The server keeps the uploaded bytes under the file name of UserImgUrl, and they
            // match the gallery file exactly.
            Assert.Equal(File.ReadAllBytes(gallery), server.Images[Path.GetFileName(admin.UserImgUrl)]);

            Do(phone.Tap("PersonLayout"));
            Do(phone.Tap("Logoff"));
            Assert.Equal("LoginActivity", phone.ActivityName);
            LogIn();
            // After logging off and in again, the 30x20 avatar is loaded back from the server.
            Assert.Contains("Avatar image 30x20", Do(phone.Tap("PersonLayout")));
            // Dropping every session makes the next save report an expired login and keeps the
            // profile screen open.
            server.Sessions.Clear();
            Assert.Equal("登录已失效，请重新登录", Toast(phone.Tap("Save")));
            Assert.Equal("ProfileActivity", phone.ActivityName);
            Do(phone.Tap("Logoff"));
            Do(phone.Back());
            // The back key after Logoff leaves no activity open.
            Assert.Null(phone.ActivityName);
        }

        /// <summary>
        /// Client checks run old password, new password, confirmation, then match. Only after these
        /// pass does the server judge the old password.
        /// </summary>
        [Fact]
        public void PasswordChecksInOrderThenChangesAndSendsToLogin()
        {
            LogIn();
            Do(phone.Tap("PersonLayout"));
            Do(phone.Tap("PasswordView"));
            Assert.Equal("请输入旧密码", Toast(phone.Tap("Save")));
            Do(phone.Type("OldPassword", "000000"));
            Assert.Equal("请输入新密码", Toast(phone.Tap("Save")));
            Do(phone.Type("Password", "abc123"));
            Assert.Equal("请输入确认密码", Toast(phone.Tap("Save")));
            Do(phone.Type("ConfirmPassword", "abc124"));
            Assert.Equal("两次输入的密码不一致", Toast(phone.Tap("Save")));
            Do(phone.Type("ConfirmPassword", "abc123"));
            Assert.Equal("原密码不正确", Toast(phone.Tap("Save")));
            var admin = server.Users.Single(u => u.UserCode == "admin");
            // A direct server call with the right old password but mismatched new ones is refused
            // there too, and the stored password stays 123456.
            Assert.Contains("两次输入的密码不一致", server.Execute("UpdatePassword",
                "{\"UserId\":1,\"UserSession\":\"" + admin.UserSession + "\",\"OldPassword\":\"123456\",\"NewPassword\":\"a\",\"ConPassword\":\"b\"}"));
            Assert.Equal("123456", admin.Password);
            Do(phone.Type("OldPassword", "123456"));
            // A successful change sends the user to login, and only the new password works
            // afterwards.
            Assert.Equal("修改成功,请重新登录", Toast(phone.Tap("Save")));
            Assert.Equal("LoginActivity", phone.ActivityName);
            Assert.Equal("abc123", admin.Password);
            LogIn("admin", "abc123");
            Assert.Equal("MainActivity", phone.ActivityName);
        }

        [Fact]
        public void SchoolPicksRegionsMealsAndSaves()
        {
            LogIn();
            Do(phone.Tap("PersonLayout"));
            Do(phone.Tap("School"));
            Do(phone.Tap("layoutArea1"));
            // Picking a province clears the city shown, so the save then asks for a city.
            Assert.Contains("txtArea2 \"\"", Do(phone.Item("Area", 2)));
            Assert.Equal("请选择城市", Toast(phone.Tap("btnSave")));
            Do(phone.Tap("layoutArea2"));
            Do(phone.Item("Area", 0));
            Assert.Equal("请选择区/县", Toast(phone.Tap("btnSave")));
            Do(phone.Tap("layoutArea3"));
            Do(phone.Item("Area", 1));
            // Emptying the prefilled name and student count reaches their checks in turn.
            Do(phone.Type("txtName", ""));
            Assert.Equal("请输入学校姓名", Toast(phone.Tap("btnSave")));
            Do(phone.Type("txtName", "秦淮小学"));
            Do(phone.Type("txtStudents", ""));
            Assert.Equal("请输入在校学生数", Toast(phone.Tap("btnSave")));
            // 3000000000 is above int.MaxValue (2147483647), so it is refused with the same text
            // as an empty field.
            Do(phone.Type("txtStudents", "3000000000"));
            Assert.Contains("toast 请输入在校学生数", Do(phone.Tap("btnSave")));
            Do(phone.Type("txtStudents", "500"));
            Do(phone.Tap("layoutType"));
            // Tapping rows 0 and 1 and confirming leaves the meal type blank, so saving asks for
            // it. Row 2 alone is then stored as Dinner.
            Do(phone.Item("listview", 0));
            Do(phone.Item("listview", 1));
            Assert.Contains("txtType \"\"", Do(phone.Tap("lblOk")));
            Assert.Equal("请选择餐制", Toast(phone.Tap("btnSave")));
            Do(phone.Tap("layoutType"));
            Do(phone.Item("listview", 2));
            Do(phone.Tap("lblOk"));
            Do(phone.Tap("layoutMode"));
            Do(phone.Item("listview", 0));
            Assert.Contains("txtMode \"自建食堂\"", Do(phone.Tap("lblOk")));
            Assert.Equal("保存成功", Toast(phone.Tap("btnSave")));
            Assert.Equal("ProfileActivity", phone.ActivityName);
            // Province row 2, city row 0 and district row 1 give the codes 320000, 320100 and
            // 320104. Mode row 0, 自建食堂, is stored as Carteen.
            var org = server.Organizations.Single(o => o.OrganizationId == 1);
            Assert.Equal(new[] { "320000", "320100", "320104", "秦淮小学", "Dinner", "Carteen" }, new[] { org.OrganizationProvinceCode,
                org.OrganizationCityCode, org.OrganizationAreaCode, org.OrganizationName, org.FoodTypeCode, org.FoodMethodCode });
            Assert.Equal(500, org.OrganizationStudents);
            Assert.Contains("txtArea3 \"秦淮区\"", Do(phone.Tap("School")));
        }
    }
}
