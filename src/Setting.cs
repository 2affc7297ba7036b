using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Java.IO;
using Newtonsoft.Json;
using Android.Preferences;
using Android.OS;

namespace Canteen.Droid
{
    /// <summary>
    /// Stores app state in a private SharedPreferences file named "Setting": the logged-in user and
    /// last location as JSON strings, plus two integers. User and Location also keep an in-memory
    /// copy that is filled on first read and replaced by Commit, Exit and the Location setter.
    /// Every write calls Commit on the editor, so it is written to storage before the method
    /// returns.
    /// </summary>
    public static class Setting
    {
        /// <summary>
        /// Opened once, when the Setting class is first used; every property reads and writes
        /// through this one instance.
        /// </summary>
        private static Android.Content.ISharedPreferences sp = Application.Context.GetSharedPreferences("Setting", FileCreationMode.Private);

        public static string DeviceId
        {
            get
            {
                var telephonyManager = Application.Context.GetSystemService(Context.TelephonyService) as TelephonyManager;
                // Read from the TelephonyManager on each access, with no caching.
                return telephonyManager.DeviceId;
            }
        }

        private static UserInfo user;
        public static UserInfo User
        {
            get
            {
                var json = sp.GetString("User", string.Empty);
                // An empty stored string means logged out: Exit stores "", so this returns null
                // even if the cached object is still set.
                if (string.IsNullOrEmpty(json)) return null;

                // Deserialized only on the first read; later reads return the cached object until
                // Commit replaces it.
                if (user == null)
                    user = JsonConvert.DeserializeObject<UserInfo>(json);

                return user;
            }
        }

        public static int MsgStartId
        {
            // Defaults to 0 when nothing has been stored.
            get { return sp.GetInt("MsgStartId", 0); }
            set { var edit = sp.Edit(); edit.PutInt("MsgStartId", value); edit.Commit(); }
        }

        public static int ScreenWidth
        {
            get { return sp.GetInt("ScreenWidth", 0); }
            set { var edit = sp.Edit(); edit.PutInt("ScreenWidth", value); edit.Commit(); }
        }

        /// <summary>
        /// Updates the cache before saving, so User returns this object without deserializing it
        /// again.
        /// </summary>
        public static void Commit(this UserInfo model)
        {
            user = model;
            var json = JsonConvert.SerializeObject(model);
            var edit = sp.Edit();
            edit.PutString("User", json);
            edit.Commit();
        }

        private static BaiduIpInfo location;

        public static BaiduIpInfo Location
        {
            get
            {
                var json = sp.GetString("Location", string.Empty);
                // With nothing stored, a default with empty addresses and a (0, 0) point is built;
                // it is not saved, only cached.
                if (string.IsNullOrEmpty(json))
                {
                    location = new BaiduIpInfo()
                    {
                        address = "",
                        status = 0,
                        content = new BaiduIpInfo.ContentInfo()
                        {
                            address="",
                            point=new BaiduIpInfo.ContentInfo.PointInfo()
                            {
                                x=0m,
                                y=0m
                            }
                        }
                    };
                }

                // Because the branch above leaves location set, deserialization only happens when
                // something is stored and nothing is cached yet.
                if (location == null)
                    location = JsonConvert.DeserializeObject<BaiduIpInfo>(json);

                return location;
            }
            set { location = value; var edit = sp.Edit(); edit.PutString("Location", JsonConvert.SerializeObject(value)); edit.Commit(); }
        }

        /// <summary>
        /// Stores an empty string instead of removing the key; User reads that as "no user".
        /// </summary>
        public static void Exit(this UserInfo model)
        {
            user = null;
            var edit = sp.Edit();
            edit.PutString("User", string.Empty);
            edit.Commit();
        }

        public static string BaiduApiKey = "http://api.map.baidu.com/location/ip?ak=YOUR_BAIDU_AK&coor=bd09ll&mcode=YOUR_BAIDU_MCODE";

        public static string TempFolder = "Carteen";

        public static Java.IO.File GetImageFolder()
        {
            // Builds the path by replacing "Download" in the public Downloads path with
            // TempFolder, e.g. "/storage/emulated/0/Download" becomes
            // "/storage/emulated/0/Carteen"; Replace changes every occurrence.
            return new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory
                                    (Android.OS.Environment.DirectoryDownloads).ToString().Replace("Download", TempFolder));
        }

        public static void CreateImageFolder()
        {
            var folder = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory
                                    (Android.OS.Environment.DirectoryDownloads).ToString().Replace("Download", TempFolder));
            System.Console.WriteLine(folder.Exists());
            if (!folder.Exists())
            {
                // Mkdirs also creates any missing parent folders.
                folder.Mkdirs();
            }
        }


    }
}
