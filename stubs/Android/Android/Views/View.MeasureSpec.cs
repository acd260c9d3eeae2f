// Stand-in for Mono.Android (no Android workload here): Android.Views.View.MeasureSpec, a size and its mode packed in one int.

namespace Android.Views;

public partial class View
{
    public static class MeasureSpec
    {
        public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
    }
}
