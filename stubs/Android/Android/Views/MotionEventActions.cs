// Stand-in for Mono.Android (no Android workload here): Android.Views.MotionEventActions.

namespace Android.Views;

[Flags]
public enum MotionEventActions
{
    Down = 0,
    Up = 1,
    Move = 2,
    Cancel = 3,
    PointerUp = 6,
    Mask = 255,
    PointerIndexMask = 65280,
    PointerIndexShift = 8,
}
