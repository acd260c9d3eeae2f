// Stand-in for MvvmCross (not served by NuGet here): the platform-neutral visibility value.
namespace MvvmCross.UI;

public enum MvxVisibility
{
    Visible,
    Collapsed,
    Hidden
}
