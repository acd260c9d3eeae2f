// Stand-in for MvvmCross (not served by NuGet here): the static IoC entry point.
using MvvmCross.Base;
using MvvmCross.IoC;

namespace MvvmCross;

/// <summary>
/// Gives the IoC provider that the setup created, or null before the setup ran.
/// </summary>
public static class Mvx
{
    public static IMvxIoCProvider IoCProvider => MvxSingleton<IMvxIoCProvider>.Instance;
}
