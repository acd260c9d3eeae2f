using System.Net;

namespace RenvaRex.Core.Services.Util;

/// <summary>
/// key1=value1&amp;key2=value2, each key and value URL-encoded, in list order.
/// </summary>
public class FormUrlEncodedBodyBuilder : IFormUrlEncodedBodyBuilder
{
    public string Build(IList<KeyValuePair<string, string>> keyValues)
    {
        return string.Join("&", keyValues.Select(kv => $"{WebUtility.UrlEncode(kv.Key)}={WebUtility.UrlEncode(kv.Value)}"));
    }
}
