// Stand-in for Mono.Android (no Android workload here): Android.Views.MotionEvent, one touch a test can make with Obtain.

namespace Android.Views;

public sealed class MotionEvent : Java.Lang.Object
{
    float _x;
    float _y;

    MotionEvent()
    {
    }

    public MotionEventActions Action { get; set; }

    public int PointerCount => 1;

    public float RawX => _x;

    public float RawY => _y;

    /// <summary>A single-pointer event at (x, y).</summary>
    public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        => new() { Action = action, _x = x, _y = y };

    public float GetX() => _x;

    public float GetX(int pointerIndex) => _x;

    public float GetY() => _y;

    public float GetY(int pointerIndex) => _y;

    public int GetPointerId(int pointerIndex) => 0;

    public int FindPointerIndex(int pointerId) => pointerId == 0 ? 0 : -1;
}
