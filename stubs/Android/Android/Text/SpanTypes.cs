// Stand-in for Mono.Android (no Android workload here): Android.Text.SpanTypes.

namespace Android.Text;

[Flags]
public enum SpanTypes
{
    ExclusiveExclusive = 33,
}
