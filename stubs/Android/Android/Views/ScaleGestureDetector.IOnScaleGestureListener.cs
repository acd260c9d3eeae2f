// Stand-in for Mono.Android (no Android workload here): Android.Views.ScaleGestureDetector.IOnScaleGestureListener.
using Android.Runtime;

namespace Android.Views;

public partial class ScaleGestureDetector
{
    /// <summary>
    /// This stub's detector never calls these methods; Android's calls them as a pinch begins,
    /// changes and ends.
    /// </summary>
    public interface IOnScaleGestureListener : IJavaObject
    {
        bool OnScale(ScaleGestureDetector detector);

        bool OnScaleBegin(ScaleGestureDetector detector);

        void OnScaleEnd(ScaleGestureDetector detector);
    }
}
