// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Point.

namespace Android.Graphics;

public class Point : Java.Lang.Object
{
    public int X;

    public int Y;

    public Point()
    {
    }

    public Point(int x, int y)
    {
        X = x;
        Y = y;
    }
}
