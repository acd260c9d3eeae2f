using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.Utilities.Sharing;

/// <summary>
/// A link with its text. Parameters set on the message are added to the link's query, in the
/// order they were first set; the shared text is the message text followed by the link.
/// </summary>
public class ShareMessage : IShareMessage
{
    private readonly string _baseUrl;
    private readonly string _text;
    private readonly List<KeyValuePair<string, object>> _parameters = new List<KeyValuePair<string, object>>();

    public ShareMessage(string title, string text, string url, string imageUrl = null)
    {
        Title = title;
        _text = text;
        _baseUrl = url;
        ImageUrl = imageUrl;
    }

    public string Url
    {
        get
        {
            if (string.IsNullOrEmpty(_baseUrl) || _parameters.Count == 0)
                return _baseUrl;

            var query = string.Join("&", _parameters.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty)}"));
            return _baseUrl + (_baseUrl.Contains('?') ? "&" : "?") + query;
        }
    }

    public string ImageUrl { get; }

    public string Title { get; }

    public string Message
    {
        get
        {
            var url = Url;
            if (string.IsNullOrEmpty(_text))
                return url;

            return string.IsNullOrEmpty(url) ? _text : $"{_text} {url}";
        }
    }

    /// <summary>
    /// Sets a query parameter of the link; a null value removes it.
    /// </summary>
    public void SetParam(string key, object value)
    {
        var index = _parameters.FindIndex(p => p.Key == key);
        if (value == null)
        {
            if (index >= 0)
                _parameters.RemoveAt(index);
            return;
        }

        if (index >= 0)
            _parameters[index] = new KeyValuePair<string, object>(key, value);
        else
            _parameters.Add(new KeyValuePair<string, object>(key, value));
    }
}
