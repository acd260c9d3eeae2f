// Stand-in for Mono.Android (no Android workload here): Android.Views.InputMethods.ImeAction.

namespace Android.Views.InputMethods;

public enum ImeAction
{
    Go = 2,
    Next = 5,
    Done = 6,
}
