// Stand-in for Glide (no Android workload here): Bumptech.Glide.Request.Target.CustomTarget, a target that is not a view.
using Android.Graphics.Drawables;
using Bumptech.Glide.Request.Transition;

namespace Bumptech.Glide.Request.Target;

public abstract class CustomTarget : Java.Lang.Object, ITarget
{
    protected CustomTarget()
    {
    }

    public abstract void OnLoadCleared(Drawable placeholder);

    public virtual void OnLoadFailed(Drawable errorDrawable)
    {
    }

    public abstract void OnResourceReady(Java.Lang.Object resource, ITransition transition);
}
