// Stand-in for Mono.Android (no Android workload here): Android.OS.Environment.
namespace Android.OS;

public class Environment : Java.Lang.Object
{
    public static string DirectoryMovies => "Movies";
}
