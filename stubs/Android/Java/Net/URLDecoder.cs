// Stand-in for Mono.Android (no Android workload here): Java.Net.URLDecoder.
using System.Net;

namespace Java.Net;

public static class URLDecoder
{
    public static string Decode(string s, string enc) => WebUtility.UrlDecode(s);
}
