// Stand-in for Mono.Android (no Android workload here): Android.Views.LayoutInflater; there are no layout files to read, so a layout inflates to a plain frame that hands out a kept child per id.
using Android.Content;

namespace Android.Views;

public class LayoutInflater : Java.Lang.Object
{
    protected LayoutInflater(Context context)
    {
        Context = context;
    }

    public virtual Context Context { get; }

    public static LayoutInflater From(Context context) => new(context);

    public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

    /// <summary>A new frame for the layout; when attached, it is added to root and root is returned, as on Android.</summary>
    public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
    {
        var view = new Android.Widget.FrameLayout(root?.Context ?? Context);
        if (root == null || !attachToRoot)
            return view;
        root.AddView(view);
        return root;
    }
}
