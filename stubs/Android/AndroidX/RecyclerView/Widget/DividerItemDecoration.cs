// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.DividerItemDecoration (draws nothing).
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.RecyclerView.Widget;

/// <summary>
/// Draws no divider in this stub; AndroidX draws the drawable between items.
/// </summary>
public class DividerItemDecoration : RecyclerView.ItemDecoration
{
    public const int Horizontal = LinearLayoutManager.Horizontal;
    public const int Vertical = LinearLayoutManager.Vertical;

    public DividerItemDecoration(Context context, int orientation)
    {
        Orientation = orientation;
    }

    public int Orientation { get; private set; }

    public Drawable Drawable { get; set; }

    public virtual void SetDrawable(Drawable drawable)
    {
        Drawable = drawable;
    }

    public virtual void SetOrientation(int orientation)
    {
        Orientation = orientation;
    }
}
