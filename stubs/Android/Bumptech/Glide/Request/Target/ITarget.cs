// Stand-in for Glide (no Android workload here): Bumptech.Glide.Request.Target.ITarget, what a loaded resource is handed to.
using Android.Graphics.Drawables;
using Bumptech.Glide.Request.Transition;

namespace Bumptech.Glide.Request.Target;

public interface ITarget
{
    void OnLoadCleared(Drawable placeholder);

    void OnLoadFailed(Drawable errorDrawable);

    void OnResourceReady(Java.Lang.Object resource, ITransition transition);
}
