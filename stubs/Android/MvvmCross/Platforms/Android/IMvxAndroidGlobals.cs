// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidGlobals, the application context the setup runs for.
using System.Reflection;
using Android.Content;

namespace MvvmCross.Platforms.Android;

public interface IMvxAndroidGlobals
{
    string ExecutableNamespace { get; }

    Assembly ExecutableAssembly { get; }

    Context ApplicationContext { get; }
}
