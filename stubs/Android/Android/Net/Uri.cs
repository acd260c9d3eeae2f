// Stand-in for Mono.Android (no Android workload here): Android.Net.Uri, an immutable uri reference parsed from its text.

namespace Android.Net;

public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
{
    public static Uri Parse(string uriString) => new StringUri(uriString);

    public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s);

    public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);

    public static Uri WithAppendedPath(Uri baseUri, string pathSegment)
    {
        var text = baseUri.ToString();
        // The segment goes after the whole text, even after a query, while Android appends it to
        // the path.
        return new StringUri(text.EndsWith('/') ? text + pathSegment : text + "/" + pathSegment);
    }

    public abstract string Scheme { get; }

    public abstract string Host { get; }

    public abstract string Path { get; }

    public abstract string Query { get; }

    public abstract string LastPathSegment { get; }

    sealed class StringUri : Uri
    {
        readonly string _text;
        readonly System.Uri _parsed;

        public StringUri(string text)
        {
            // Null text throws ArgumentNullException here, where Android throws
            // NullPointerException.
            _text = text ?? throw new ArgumentNullException(nameof(text));
            System.Uri.TryCreate(text, UriKind.Absolute, out _parsed);
        }

        public override string Scheme => _parsed?.Scheme;

        public override string Host => _parsed == null || _parsed.Host.Length == 0 ? null : _parsed.Host;

        public override string Path => _parsed == null ? _text : System.Uri.UnescapeDataString(_parsed.AbsolutePath);

        public override string Query => _parsed == null || _parsed.Query.Length == 0 ? null : System.Uri.UnescapeDataString(_parsed.Query.Substring(1));

        public override string LastPathSegment => Path?.Split('/', StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

        public override string ToString() => _text;

        public override bool Equals(object obj) => obj is StringUri other && other._text == _text;

        public override int GetHashCode() => _text.GetHashCode();
    }
}
