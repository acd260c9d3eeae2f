// Stand-in for MvvmCross (not served by NuGet here): the set returned by CreateBindingSet<TView, TViewModel>().
namespace MvvmCross.Binding.BindingContext;

/// <summary>
/// Collects Bind(target)... descriptions; Apply creates and registers all of them.
/// </summary>
public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
{
    private readonly TOwningTarget _bindingContextOwner;
    private readonly List<Action> _applyActions = new List<Action>();

    public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner)
    {
        _bindingContextOwner = bindingContextOwner;
    }

    public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
    {
        var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_bindingContextOwner, childTarget);
        _applyActions.Add(description.Apply);
        return description;
    }

    public void Apply()
    {
        foreach (var apply in _applyActions)
        {
            apply();
        }

        _applyActions.Clear();
    }
}
