// Stand-in for Mono.Android (no Android workload here): Android.Text.ISpannable, text whose spans can be changed.

namespace Android.Text;

public interface ISpannable : ISpanned
{
    void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);

    void RemoveSpan(Java.Lang.Object what);
}
