// Stand-in for Mono.Android (no Android workload here): Java.Time.LocalDate.
namespace Java.Time;

public sealed class LocalDate : Java.Lang.Object
{
    LocalDate()
    {
    }
}
