// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Canvas, a canvas that draws nothing.

namespace Android.Graphics;

public class Canvas : Java.Lang.Object
{
    Bitmap _bitmap;

    public Canvas()
    {
    }

    public Canvas(Bitmap bitmap)
    {
        _bitmap = bitmap;
    }

    public int Width => _bitmap?.Width ?? 0;

    public int Height => _bitmap?.Height ?? 0;

    public void SetBitmap(Bitmap bitmap)
    {
        _bitmap = bitmap;
    }

    /// <summary>
    /// Always 1 here, while Android returns a save count that grows with each save not yet
    /// restored.
    /// </summary>
    public int Save() => 1;

    public void Restore()
    {
    }

    public void Translate(float dx, float dy)
    {
    }

    public bool ClipPath(Path path) => true;

    public void DrawColor(Color color, PorterDuff.Mode mode)
    {
    }

    public void DrawText(string text, float x, float y, Paint paint)
    {
    }

    public void DrawRect(float left, float top, float right, float bottom, Paint paint)
    {
    }

    public void DrawCircle(float cx, float cy, float radius, Paint paint)
    {
    }

    public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint)
    {
    }
}
