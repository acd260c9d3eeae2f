// Stand-in for MvvmCross (not served by NuGet here): how the messenger holds a subscriber's action.
namespace MvvmCross.Plugin.Messenger;

public enum MvxReference
{
    Weak,
    Strong
}
