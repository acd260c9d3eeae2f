// Stand-in for Mono.Android (no Android workload here): Android.Resource.Attribute.
namespace Android;

public sealed partial class Resource
{
    public sealed class Attribute : Java.Lang.Object
    {
        public const int ActionBarSize = 16843499;
        public const int DatePickerStyle = 16843612;
        public const int SelectableItemBackground = 16843534;
    }
}
