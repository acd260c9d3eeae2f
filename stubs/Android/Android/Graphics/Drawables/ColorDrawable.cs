// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Drawables.ColorDrawable, a drawable of one colour.

namespace Android.Graphics.Drawables;

public class ColorDrawable : Drawable
{
    public ColorDrawable(Color color)
    {
    }
}
