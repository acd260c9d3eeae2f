// Stand-in for Glide (no Android workload here): Bumptech.Glide.RequestManager, where a load request starts.

namespace Bumptech.Glide;

public class RequestManager : Java.Lang.Object
{
    internal RequestManager()
    {
    }

    public RequestBuilder AsBitmap() => new RequestBuilder();

    public RequestBuilder DownloadOnly() => new RequestBuilder();

    public RequestBuilder Load(string model) => new RequestBuilder().Load(model);

    /// <summary>Nothing is loading here, so there is nothing to cancel.</summary>
    public void Clear(Android.Views.View view)
    {
    }
}
