// Stand-in for Glide (no Android workload here): Bumptech.Glide.RequestManager, where a load request starts.

namespace Bumptech.Glide;

public class RequestManager : Java.Lang.Object
{
    internal RequestManager()
    {
    }

    public RequestBuilder AsBitmap() => new RequestBuilder();

    public RequestBuilder DownloadOnly() => new RequestBuilder();
}
