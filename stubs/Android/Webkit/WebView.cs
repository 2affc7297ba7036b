// Stand-in for Android.Webkit.WebView (Mono.Android): keeps the page it was given and shows its text.
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal string BaseUrl { get; private set; }
        internal string Data { get; private set; }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            BaseUrl = baseUrl;
            Data = data;
        }

        /// <summary>The page as text: tags stripped, one line per block.</summary>
        internal override void HostPrintContent(StringBuilder sb, string indent)
        {
            if (Data == null) return;
            string text = Regex.Replace(Data, @"<\s*(br|/p|/div|/h\d|/li|/tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            foreach (var line in text.Split('\n'))
                if (line.Trim() != "") sb.Append(indent).Append("  ").AppendLine(line.Trim());
        }
    }
}
