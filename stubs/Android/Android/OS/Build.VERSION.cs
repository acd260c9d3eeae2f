// Stand-in for Mono.Android (no Android workload here): Android.OS.Build.VERSION.
namespace Android.OS;

public partial class Build
{
    public class VERSION : Java.Lang.Object
    {
        public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;

        public static string Release => "13";
    }
}
