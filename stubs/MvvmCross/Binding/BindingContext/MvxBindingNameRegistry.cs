// Stand-in for MvvmCross (not served by NuGet here): the default binding names of view types.
namespace MvvmCross.Binding.BindingContext;

public class MvxBindingNameRegistry : IMvxBindingNameRegistry, IMvxBindingNameLookup
{
    private readonly Dictionary<Type, string> _names = new Dictionary<Type, string>();

    public void AddOrOverwrite(Type type, string name)
    {
        lock (_names)
        {
            _names[type] = name;
        }
    }

    public string DefaultFor(Type type)
    {
        lock (_names)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                if (_names.TryGetValue(current, out var name))
                {
                    return name;
                }
            }

            return type.GetInterfaces().Select(i => _names.TryGetValue(i, out var name) ? name : null).FirstOrDefault(n => n != null);
        }
    }
}
