// Stand-in for Mono.Android (no Android workload here): Android.Content.DialogButtonType.
namespace Android.Content;

public enum DialogButtonType
{
    Negative = -2,
    Positive = -1,
    Neutral = -3,
}
