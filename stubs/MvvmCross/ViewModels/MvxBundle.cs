// Stand-in for MvvmCross (not served by NuGet here): the string dictionary handed between view models, navigation and views.
namespace MvvmCross.ViewModels;

public class MvxBundle : IMvxBundle
{
    public MvxBundle()
        : this(new Dictionary<string, string>())
    {
    }

    /// <summary>
    /// Copies the given entries; null gives an empty bundle.
    /// </summary>
    public MvxBundle(IDictionary<string, string> data)
    {
        Data = data == null ? new Dictionary<string, string>() : new Dictionary<string, string>(data);
    }

    public IDictionary<string, string> Data { get; }
}
