// Stand-in for Mono.Android (no Android workload here): Android.Graphics.RectF, a float rectangle.

namespace Android.Graphics;

public class RectF : Java.Lang.Object
{
    public float Left;

    public float Top;

    public float Right;

    public float Bottom;

    public RectF()
    {
    }

    public RectF(float left, float top, float right, float bottom)
    {
        Set(left, top, right, bottom);
    }

    public void Set(float left, float top, float right, float bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    public bool Contains(float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;

    public float Width() => Right - Left;

    public float Height() => Bottom - Top;

    public float CenterX() => (Left + Right) * 0.5f;

    public float CenterY() => (Top + Bottom) * 0.5f;
}
