// Stand-in for Glide (no Android workload here): Bumptech.Glide.RequestBuilder. No image is loaded here: a target is told at once that the load failed, and a submitted download does nothing.
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;

namespace Bumptech.Glide;

public class RequestBuilder : Java.Lang.Object
{
    internal RequestBuilder()
    {
    }

    public RequestBuilder Load(string model) => this;

    public ITarget Into(ITarget target)
    {
        target.OnLoadFailed(null);
        return target;
    }

    public IFutureTarget Submit(int width, int height) => null;
}
