// Stand-in for MvvmCross (not served by NuGet here): the localised text provider contract.
namespace MvvmCross.Localization;

public interface IMvxTextProvider
{
    string GetText(string namespaceKey, string typeKey, string name);
}
