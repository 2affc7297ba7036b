/*
 * Exercises the menu and material screens. These are the cookbook tab and material list inside
 * MainActivity, the CookbookActivity and MaterialActivity opened from the me tab, and the picker
 * activities that return chosen items. Besides client checks, tests edit server collections
 * directly to force refusals, cut the network to fail a load-more, and use Late for an answer that
 * arrives after another step. They then assert that each answer settles only its own row. Counts
 * of 10 rows after a refresh and 11 after a load-more show pages of ten rows.
 */
using System.Collections.Generic;
using System.Linq;
using Canteen.Droid;
using Newtonsoft.Json;
using Xunit;

namespace Canteen.Tests
{
    // Cookbook and materials: lists, add/edit screens, deletes by swipe and long press.
    public class CatalogTests : PhoneTest
    {
        /// <summary>
        /// Asserts the step's screen carries a toast line with TEXT, and returns that screen for
        /// further checks.
        /// </summary>
        string Toast(string error, string text)
        {
            var screen = Do(error);
            Assert.Contains("toast " + text, screen);
            return screen;
        }

        /// <summary>
        /// Calls the server method directly with an empty Menu and Material, showing the server's
        /// own name check apart from the client's. The session is read from the first user, so the
        /// test must have logged in first.
        /// </summary>
        string Unnamed(string method) =>
            server.Execute(method, JsonConvert.SerializeObject(new { UserId = 1, UserSession = server.Users[0].UserSession, Menu = new { }, Material = new { } }));

        [Fact]
        public void CookbookFragmentAddsEditsAndSwipesMenus()
        {
            LogIn();
            Do(phone.Check("RadioCookbook"));
            Do(phone.Tap("Add"));
            Toast(phone.Tap("btnSave"), "请选择供餐方式");
            // Mode row 1 is stored as Carteen and type row 0 as Meat.
            Do(phone.Tap("llMode"));
            Do(phone.Item("listview", 1));
            Toast(phone.Tap("btnSave"), "请选择菜谱类型");
            Do(phone.Tap("llType"));
            Do(phone.Item("listview", 0));
            Toast(phone.Tap("btnSave"), "请输入菜谱名称");
            Assert.Contains("请输入菜谱名称", Unnamed("AddMenu"));
            Do(phone.Type("txtName", "土豆丝"));
            Toast(phone.Tap("btnSave"), "请选择原料");
            Do(phone.Tap("addMaterial"));
            // Material rows 0 and 2 add 大米 and 西红柿, and each must get a quantity before the save
            // goes further.
            Do(phone.Item("listview", 0));
            Do(phone.Item("listview", 2));
            Do(phone.Tap("completeView"));
            Toast(phone.Tap("btnSave"), "请输入大米的分量");
            // A lone point or minus sign while typing counts as no quantity yet.
            Assert.DoesNotContain("app error", Do(phone.Type("txtWeight", ".")));
            Toast(phone.Tap("btnSave"), "请输入大米的分量");
            Do(phone.Type("txtWeight", "120"));
            // The #1 suffix addresses the same field on the second material row.
            Do(phone.Type("txtWeight#1", "80"));
            // A cancelled unit picker leaves no row waiting: the next pick goes to the row that asked.
            Do(phone.Tap("txtUnit"));
            Do(phone.Back());
            Do(phone.Tap("txtUnit#1"));
            // Unit row 3 sets only the second row, saved as g. The first row keeps its unit, saved
            // as Kg.
            Assert.Contains("TextView txtUnit \"克/份\"", Do(phone.Item("listview", 3)));
            Toast(phone.Tap("btnSave"), "请上传图片");
            Do(phone.Tap("txtImage"));
            Do(phone.Button(false));
            // A material image skips the crop step used for avatars and shows at once at 16x12.
            // The second pick replaces it.
            Assert.Contains("txtImage image 16x12", Do(phone.Result(true, Photo())));
            Do(phone.Tap("txtImage"));
            Do(phone.Button(true));
            Do(phone.Result(true, Photo()));
            var screen = Do(phone.Tap("btnSave"));
            Assert.Contains("[3] TextView Name \"土豆丝\"", screen);
            // The new menu becomes row 3, and its second line lists the material names joined by a
            // comma.
            Assert.Contains("[3] TextView Price \"大米,西红柿\"", screen);
            var menu = server.Menus.Last();
            Assert.Equal(new[] { "Carteen", "Meat", "土豆丝" }, new[] { menu.FoodMethodCode, menu.MenuTypeCode, menu.MenuName });
            Assert.Equal(new[] { "120:Kg", "80:g" }, menu.Items.Select(i => (int)i.DetailQty + ":" + i.DetailQtyMeasure));
            Assert.True(server.Images.ContainsKey(menu.MenuImgUrl.Split('/').Last()));

            // Editing without picking a new image keeps the stored MenuImgUrl unchanged.
            Do(phone.Item("List", 3));
            Do(phone.Type("txtName", "酸辣土豆丝"));
            Assert.Contains("[3] TextView Name \"酸辣土豆丝\"", Do(phone.Tap("btnSave")));
            Assert.Equal("酸辣土豆丝", server.Menus.Single(m => m.MenuId == menu.MenuId).MenuName);
            Assert.Equal(menu.MenuImgUrl, server.Menus.Single(m => m.MenuId == menu.MenuId).MenuImgUrl);

            // A refused delete clears the row's Removed flag, so the next swipe deletes its own row.
            server.Menus.RemoveAll(m => m.MenuId == 1);
            // Menu 1 is removed on the server first, so swiping row 0 is refused and 红烧肉 stays.
            // The swipe of row 1 then deletes menu 2 and its row.
            Toast(phone.Swipe("List", 0), "菜谱不存在");
            screen = Do(phone.Swipe("List", 1));
            Assert.Contains("[0] TextView Name \"红烧肉\"", screen);
            Assert.DoesNotContain("西红柿炒鸡蛋", screen);
            Assert.DoesNotContain(server.Menus, m => m.MenuId == 2);

            // Nine added menus fill a first page of 10 rows, and a load-more brings 11. With the
            // server emptied, a refresh shows 0 rows and a no-data toast.
            for (int i = 0; i < 9; i++)
                server.Menus.Add(new MenuInfo { MenuId = 100 + i, OrganizationId = 1, MenuName = "菜" + i, Items = new List<MenuDetailInfo>() });
            Assert.Contains("List 10 rows", Do(phone.Pull("Refresher")));
            Assert.Contains("List 11 rows", Do(phone.More("List")));
            server.Menus.Clear();
            Assert.Contains("List 0 rows", Toast(phone.Pull("Refresher"), "暂无数据"));

            // A failed load-more asks for its page again the next time (the list loads more once a new menu joins it).
            for (int i = 0; i < 15; i++)
                server.Menus.Add(new MenuInfo { MenuId = 200 + i, OrganizationId = 1, MenuName = "汤" + i, Items = new List<MenuDetailInfo>() });
            Assert.Contains("List 10 rows", Do(phone.Pull("Refresher")));
            // The default proxy is global and points here at a closed loopback port, so the
            // load-more fails. It must be restored before the next step reaches the server.
            var proxy = System.Net.WebRequest.DefaultWebProxy;
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:1");
            Do(phone.More("List"));
            System.Net.WebRequest.DefaultWebProxy = proxy;
            Do(phone.Tap("Add"));
            foreach (var (id, row) in new[] { ("llMode", 1), ("llType", 0), ("addMaterial", 0) })
            {
                Do(phone.Tap(id));
                Do(phone.Item("listview", row));
            }
            Do(phone.Tap("completeView"));
            Do(phone.Type("txtName", "紫菜汤"));
            Do(phone.Type("txtWeight", "10"));
            Do(phone.Tap("txtImage"));
            Do(phone.Button(false));
            Do(phone.Result(true, Photo()));
            Assert.Contains("List 11 rows", Do(phone.Tap("btnSave")));
            // 汤10 appearing shows the failed page was requested again rather than skipped.
            Assert.Contains("TextView Name \"汤10\"", Do(phone.More("List")));
        }

        [Fact]
        public void CookbookEditDropsDeletedMaterialRows()
        {
            LogIn();
            Do(phone.Check("RadioCookbook"));
            Do(phone.Item("List", 1));
            // Deleting one material row on menu 2 leaves only material 4 stored for it.
            Do(phone.Tap("btnDel"));
            Do(phone.Tap("btnSave"));
            Assert.Equal(new[] { 4 }, server.Menus.Single(m => m.MenuId == 2).Items.Select(i => i.MaterialId));
            Do(phone.Item("List", 1));
            Do(phone.Tap("addMaterial"));
            // With the server's materials cleared, a refresh of the reopened material picker shows
            // 0 rows.
            server.Materials.Clear();
            Assert.Contains("listview 0 rows", Do(phone.Pull("refresher")));
        }

        [Fact]
        public void CookbookDeleteAnswersSettleTheirOwnMenus()
        {
            LogIn();
            Do(phone.Check("RadioCookbook"));
            // Out of order: 红烧肉's delete answers late; 西红柿炒鸡蛋's, refused meanwhile, keeps its own row.
            server.Menus.RemoveAll(m => m.MenuId == 2);
            var screen = Late(() => phone.Swipe("List", 0), () => phone.Swipe("List", 1));
            Assert.Contains("toast 菜谱不存在", screen);
            Assert.Contains("[0] TextView Name \"西红柿炒鸡蛋\"", screen);
            Assert.DoesNotContain("红烧肉", screen);
            // A refresh while a delete is pending: a refused one leaves the new rows, a done one removes its menu.
            screen = Late(() => phone.Swipe("List", 0), () => phone.Pull("Refresher"));
            Assert.Contains("toast 菜谱不存在", screen);
            Assert.Contains("List 1 rows", screen);
            // After the refresh the one remaining menu is deleted by a late answer, and the list
            // ends at 0 rows with the server empty.
            Assert.Contains("List 0 rows", Late(() => phone.Swipe("List", 0), () => phone.Pull("Refresher")));
            Assert.Empty(server.Menus);

            // The same on the management screen's long-press delete.
            server.Menus.Add(new MenuInfo { MenuId = 9, OrganizationId = 1, MenuName = "鱼香肉丝", Items = new List<MenuDetailInfo>() });
            Do(phone.Check("RadioMe"));
            // Item 3 of the me tab's list opens CookbookActivity. There Button(false) confirms the
            // long-press delete, as the later search test shows.
            Do(phone.Item("MainListView", 3));
            Do(phone.Hold("listview", 0));
            Assert.Contains("listview 0 rows", Late(() => phone.Button(false), () => phone.Pull("refresher")));
            Assert.Empty(server.Menus);
        }

        [Fact]
        public void CookbookPickerReturnsTheChosenDishes()
        {
            LogIn();
            var ids = new Dictionary<string, object> { ["Mode"] = "", ["Ids"] = "1,3" };
            // Ids 1,3 arrive preselected. Tapping row 1 adds menu 2, so the result holds menus 1,
            // 2 and 3.
            Assert.Contains("listview 3 rows", Do(phone.Start("CookbookCheckedActivity", ids)));
            Do(phone.Item("listview", 1));
            var result = Do(phone.Tap("llComplete")).Split('\n').Single(l => l.StartsWith("result Ok Models="));
            // Substring(17) skips the "result Ok Models=" prefix, which is 17 characters, leaving
            // the JSON list.
            Assert.Equal(new[] { 1, 2, 3 }, JsonConvert.DeserializeObject<List<MenuInfo>>(result.Substring(17)).Select(m => m.MenuId));
            // With nothing loaded, complete closes like the close button and leaves the caller's dishes as they were.
            ids["Mode"] = "Nothing";
            Toast(phone.Start("CookbookCheckedActivity", ids), "暂无数据");
            Assert.Contains("result Canceled", Do(phone.Tap("llComplete")));
            Assert.Equal("MainActivity", phone.ActivityName);
        }

        [Fact]
        public void CookbookActivitySearchesPagesAndLongPressDeletes()
        {
            LogIn();
            Do(phone.Check("RadioMe"));
            Do(phone.Item("MainListView", 3));
            Assert.Equal("CookbookActivity", phone.ActivityName);
            // With three menus the first page is not full, so a load-more reports no more data.
            Toast(phone.More("listview"), "没有更多的数据");
            // Right is tapped to open the search before typing, and again before pulling back to
            // the full list.
            Do(phone.Tap("Right"));
            Do(phone.Type("txtKeyword", "米"));
            var screen = Do(phone.Tap("btnSearch"));
            Assert.Contains("listview 1 rows", screen);
            Assert.Contains("营养米饭", screen);
            Do(phone.Type("txtKeyword", "鱼"));
            Assert.Contains("listview 0 rows", Toast(phone.Tap("btnSearch"), "暂无数据"));
            Do(phone.Tap("Right"));
            Assert.Contains("listview 3 rows", Do(phone.Pull("refresher")));
            // A dialog closed by the back key leaves no mark; the next confirmed delete removes its own row.
            Assert.Contains("确定删除【红烧肉】吗？", Do(phone.Hold("listview", 0)));
            Do(phone.Back());
            Do(phone.Hold("listview", 1));
            // The confirmed delete removes menu 2 only. 红烧肉, whose dialog was closed by back,
            // stays, and ids 1 and 3 remain.
            screen = Do(phone.Button(false));
            Assert.Contains("listview 2 rows", screen);
            Assert.Contains("红烧肉", screen);
            Assert.Equal(new[] { 1, 3 }, server.Menus.Select(m => m.MenuId));
        }

        [Fact]
        public void MaterialFragmentAddsEditsAndSwipes()
        {
            LogIn();
            Do(phone.Tap("CookbookLayout"));
            Toast(phone.More("listView1"), "没有更多的数据");
            Do(phone.Tap("add"));
            Toast(phone.Tap("btn_save"), "请选择原料类型");
            Do(phone.Tap("layout0"));
            // Type row 1 is stored as Vegetable and purchase row 0 as Unified. Unit row 1, 元/斤, is
            // stored as HKg with name 斤.
            Do(phone.Item("listview", 1));
            Toast(phone.Tap("btn_save"), "请选择采购方式");
            Do(phone.Tap("layout4"));
            Do(phone.Item("listview", 0));
            Toast(phone.Tap("btn_save"), "请输入原料名称");
            Assert.Contains("请输入原料名称", Unnamed("AddMaterial"));
            Do(phone.Type("txt_name", "土豆"));
            Toast(phone.Tap("btn_save"), "请输入默认单价");
            Do(phone.Type("txt_price", "3.5"));
            Do(phone.Tap("txt_unit"));
            Assert.Contains("\"元/斤\"", Do(phone.Item("listview", 1)));
            Toast(phone.Tap("btn_save"), "请选择图片");
            Do(phone.Tap("txt_image"));
            Do(phone.Button(false));
            Do(phone.Result(true, Photo()));
            Assert.Contains("[4] TextView name \"土豆\"", Do(phone.Tap("btn_save")));
            var m = server.Materials.Last();
            Assert.Equal(new[] { "Vegetable", "Unified", "土豆", "3.5", "HKg", "斤" },
                new[] { m.MaterialTypeCode, m.PurchaseModel, m.MaterialName, m.MaterialDefaultPrice.ToString(), m.MaterialDefaultMeasure, m.MaterialDefaultMeasureName });
            Assert.True(server.Images.ContainsKey(m.MaterialImgUrl.Split('/').Last()));

            Assert.Contains("\"元/斤\"", Do(phone.Item("listView1", 4)));
            // A lone point counts as no price. The saved 4 shows as 4.00 on the list, while the
            // unit name 斤 and the image are kept.
            Do(phone.Type("txt_price", "."));
            Toast(phone.Tap("btn_save"), "请输入默认单价");
            Do(phone.Type("txt_price", "4"));
            Assert.Contains("[4] TextView price \"4.00元公斤\"", Do(phone.Tap("btn_save")));
            var edited = server.Materials.Single(x => x.MaterialId == m.MaterialId);
            Assert.Equal(new object[] { 4m, "斤", m.MaterialImgUrl }, new object[] { edited.MaterialDefaultPrice, edited.MaterialDefaultMeasureName, edited.MaterialImgUrl });

            // Same refusal pattern as the menu list: material 1 is removed first, so swiping row 0
            // is refused, and row 1, 猪肉, is deleted.
            server.Materials.RemoveAll(x => x.MaterialId == 1);
            Toast(phone.Swipe("listView1", 0), "原料不存在");
            var screen = Do(phone.Swipe("listView1", 1));
            Assert.Contains("[0] TextView name \"大米\"", screen);
            Assert.DoesNotContain("猪肉", screen);
            Assert.DoesNotContain(server.Materials, x => x.MaterialId == 2);

            // A load-more cut off by the network asks for the same page the next time.
            AddMaterials(12);
            Assert.Contains("listView1 10 rows", Do(phone.Pull("swiperefreshLayout1")));
            MoreOffline("listView1");
            Assert.Contains("listView1 11 rows", AddMaterial("add"));
            Assert.Contains("listView1 17 rows", Do(phone.More("listView1")));
        }

        [Fact]
        public void MaterialCheckedActivityCompletesBeforeAnyPage()
        {
            LogIn();
            server.Materials.Clear();
            Toast(phone.Start("MaterialCheckedActivity", new Dictionary<string, object> { ["Ids"] = "1" }), "暂无数据");
            // Completing before any page has loaded cancels, leaving the caller's selection as it
            // was.
            Assert.Contains("result Canceled", Do(phone.Tap("completeView")));
        }

        void AddMaterials(int count)
        {
            for (int i = 0; i < count; i++)
                server.Materials.Add(new MaterialInfo { MaterialId = 100 + i, OrganizationId = 1, MaterialName = "料" + i });
        }

        /// <summary>Scrolls list ID to its end while the server cannot be reached, then brings the server back.</summary>
        void MoreOffline(string id)
        {
            // Stopping the server makes the load-more fail with a connect error toast.
            server.Stop();
            Toast(phone.More(id), "Error: ConnectFailure");
            // The server restarts on the port of the default proxy's address, so that proxy must
            // be a WebProxy at this point.
            server.Start(((System.Net.WebProxy)System.Net.WebRequest.DefaultWebProxy).Address.Port);
        }

        /// <summary>Adds 土豆 at 3.50元/斤 with a camera photo through the add button ADD; the screen after saving.</summary>
        string AddMaterial(string add)
        {
            Do(phone.Tap(add));
            // Rows 1, 0 and 1 pick Vegetable, Unified and 元/斤, as in the fragment test.
            foreach (var (id, row) in new[] { ("layout0", 1), ("layout4", 0), ("txt_unit", 1) })
            {
                Do(phone.Tap(id));
                Do(phone.Item("listview", row));
            }
            Do(phone.Type("txt_name", "土豆"));
            Do(phone.Type("txt_price", "3.5"));
            Do(phone.Tap("txt_image"));
            Do(phone.Button(false));
            Do(phone.Result(true, Photo()));
            return Do(phone.Tap("btn_save"));
        }

        [Fact]
        public void MaterialActivitySearchesAndLongPressDeletes()
        {
            // The first material added to an empty list joins it.
            server.Materials.ForEach(x => x.OrganizationId = 2);
            LogIn();
            Do(phone.Check("RadioMe"));
            Toast(phone.Item("MainListView", 4), "暂无数据");
            Assert.Contains("listview 1 rows", AddMaterial("btnAdd"));
            server.Materials.ForEach(x => x.OrganizationId = 1);
            Assert.Contains("[0] TextView txtPrice \"4.50元/千克\"", Do(phone.Pull("refresher")));
            Do(phone.Tap("Right"));
            Do(phone.Type("txtKeyword", "鱼"));
            Assert.Contains("listview 0 rows", Toast(phone.Tap("searchButton"), "暂无数据"));
            Do(phone.Type("txtKeyword", "西"));
            Assert.Contains("listview 1 rows", Do(phone.Tap("searchButton")));
            Do(phone.Tap("Right"));
            Do(phone.Pull("refresher"));
            Assert.Contains("确定删除【大米】吗？", Do(phone.Hold("listview", 0)));
            Do(phone.Back());
            Do(phone.Hold("listview", 2));
            var screen = Do(phone.Button(false));
            Assert.Contains("listview 4 rows", screen);
            Assert.DoesNotContain("西红柿", screen);
            // Ids 1 to 4 were present before the test and 5 is the one it added. Deleting row 2,
            // 西红柿, removes id 3.
            Assert.Equal(new[] { 1, 2, 4, 5 }, server.Materials.Select(x => x.MaterialId));

            // Sixteen materials give a 10-row first page. After the failed load-more and one add,
            // the server holds 17.
            AddMaterials(12);
            Assert.Contains("listview 10 rows", Do(phone.Pull("refresher")));
            MoreOffline("listview");
            Assert.Contains("listview 11 rows", AddMaterial("btnAdd"));
            Assert.Contains("listview 18 rows", Do(phone.More("listview")));
            // A refresh while a delete is pending: the answer removes its material from the new rows.
            Do(phone.Hold("listview", 0));
            Assert.Contains("listview 9 rows", Late(() => phone.Button(false), () => phone.Pull("refresher")));
            // The late delete during the refresh takes the server from 17 materials to 16.
            Assert.Equal(16, server.Materials.Count);
        }
    }
}
