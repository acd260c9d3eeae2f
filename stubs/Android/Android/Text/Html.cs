// Stand-in for Mono.Android (no Android workload here): Android.Text.Html; the text of the HTML without its markup (line breaks kept, styles dropped).
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text;

public class Html : Java.Lang.Object
{
    public static ISpanned FromHtml(string source)
    {
        var text = Regex.Replace(source ?? string.Empty, @"\s+", " ");
        text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "<[^>]*>", string.Empty);
        return new SpannedString(WebUtility.HtmlDecode(text).Trim('\n'));
    }
}
