// Stand-in for MvvmCross (not served by NuGet here): the name-to-type cache that view lookup uses.
using System.Reflection;

namespace MvvmCross.IoC;

public interface IMvxTypeCache<TType>
{
    Dictionary<string, Type> LowerCaseFullNameCache { get; }

    Dictionary<string, Type> FullNameCache { get; }

    Dictionary<string, Type> NameCache { get; }

    void AddAssembly(Assembly assembly);
}
