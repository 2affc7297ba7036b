// Stand-in for Android.Telephony.TelephonyManager (Mono.Android): the phone's device id (IMEI), a phone setting.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => Host.Device.DeviceId;
    }
}
