// Stand-in for Glide (no Android workload here): Bumptech.Glide.RequestBuilder. No image is loaded here: a target is told at once that the load failed, an image view shows the error drawable at once, and a submitted download does nothing.
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;

namespace Bumptech.Glide;

public class RequestBuilder : Java.Lang.Object
{
    int _errorResourceId;

    internal RequestBuilder()
    {
    }

    public RequestBuilder Load(string model) => this;

    public RequestBuilder Placeholder(int resourceId) => this;

    public RequestBuilder Error(int resourceId)
    {
        _errorResourceId = resourceId;
        return this;
    }

    /// <summary>The load fails at once: the view shows the error drawable, or none.</summary>
    public void Into(Android.Widget.ImageView view)
    {
        if (_errorResourceId != 0)
        {
            view.SetImageResource(_errorResourceId);
        }
        else
        {
            view.SetImageDrawable(null);
        }
    }

    public ITarget Into(ITarget target)
    {
        target.OnLoadFailed(null);
        return target;
    }

    public IFutureTarget Submit(int width, int height) => null;
}
