// Stand-in for MvvmCross (not served by NuGet here): the registry of view-side binding factories.
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target.Construction;

/// <summary>
/// A registered factory for the most derived matching target type wins (the later one on a tie).
/// Without one: a property with a "<Name>Changed" event binds two-way, a plain property one-way,
/// and an event of that name binds to a command.
/// </summary>
public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
{
    private readonly List<(Type TargetType, string Name, Func<object, IMvxTargetBinding> Create)> _factories
        = new List<(Type, string, Func<object, IMvxTargetBinding>)>();

    public void RegisterCustomBindingFactory<TTarget>(string customName, Func<TTarget, IMvxTargetBinding> creator) where TTarget : class
    {
        lock (_factories)
        {
            _factories.Add((typeof(TTarget), customName, target => creator((TTarget)target)));
        }
    }

    public void RegisterPropertyInfoBindingFactory(Type bindingType, Type targetType, string targetName)
    {
        lock (_factories)
        {
            _factories.Add((targetType, targetName, target => (IMvxTargetBinding)Activator.CreateInstance(
                bindingType, target, MvxPropertyLookup.FindProperty(target.GetType(), targetName))));
        }
    }

    public virtual bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
    {
        binding = null;
        if (target == null || string.IsNullOrEmpty(targetName))
        {
            return false;
        }

        (Type TargetType, string Name, Func<object, IMvxTargetBinding> Create) best = default;
        lock (_factories)
        {
            foreach (var factory in _factories)
            {
                if (factory.Name == targetName && factory.TargetType.IsInstanceOfType(target)
                    && (best.TargetType == null || best.TargetType.IsAssignableFrom(factory.TargetType)))
                {
                    best = factory;
                }
            }
        }

        if (best.Create != null)
        {
            binding = best.Create(target);
            return binding != null;
        }

        var property = MvxPropertyLookup.FindProperty(target.GetType(), targetName);
        if (property != null)
        {
            var changedEvent = target.GetType().GetEvent(targetName + "Changed", BindingFlags.Public | BindingFlags.Instance);
            binding = changedEvent != null
                ? new MvxWithEventPropertyInfoTargetBinding(target, property, changedEvent)
                : new MvxPropertyInfoTargetBinding(target, property);
            return true;
        }

        var targetEvent = target.GetType().GetEvent(targetName, BindingFlags.Public | BindingFlags.Instance);
        if (targetEvent != null)
        {
            binding = new MvxEventNameTargetBinding(target, targetEvent);
            return true;
        }

        return false;
    }
}
