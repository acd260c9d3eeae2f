// Stand-in for Mono.Android (no Android workload here): Java.Net.URL.

namespace Java.Net;

public sealed class URL : Java.Lang.Object
{
    readonly string _spec;

    public URL(string spec)
    {
        if (!System.Uri.TryCreate(spec, UriKind.Absolute, out _))
            throw new MalformedURLException(spec);
        _spec = spec;
    }

    /// <summary>No connection is made here: the connection's stream is empty.</summary>
    public URLConnection OpenConnection() => new URLConnection(this);

    public override string ToString() => _spec;
}
