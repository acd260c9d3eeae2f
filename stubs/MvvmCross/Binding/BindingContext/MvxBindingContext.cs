// Stand-in for MvvmCross (not served by NuGet here): the binding context of a view.
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext;

/// <summary>
/// Setting a new DataContext first runs (and forgets) the actions queued with DelayBind, then
/// hands the new data context to every registered binding, then raises DataContextChanged.
/// ClearAllBindings disposes all bindings and drops queued actions.
/// </summary>
public class MvxBindingContext : IMvxBindingContext
{
    private readonly List<Action> _delayedActions = new List<Action>();
    private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
    private object _dataContext;

    public MvxBindingContext()
    {
    }

    public MvxBindingContext(object dataContext)
    {
        _dataContext = dataContext;
    }

    public event EventHandler DataContextChanged;

    public object DataContext
    {
        get => _dataContext;
        set
        {
            if (ReferenceEquals(_dataContext, value))
            {
                return;
            }

            _dataContext = value;
            OnDataContextChange();
            DataContextChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    protected virtual void OnDataContextChange()
    {
        if (_delayedActions.Count > 0)
        {
            var actions = _delayedActions.ToList();
            _delayedActions.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }

        foreach (var binding in _bindings.ToList())
        {
            binding.Value.DataContext = _dataContext;
        }
    }

    public virtual void DelayBind(Action action)
    {
        _delayedActions.Add(action);
    }

    public virtual void RegisterBinding(object target, IMvxUpdateableBinding binding)
    {
        _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
    }

    public virtual void ClearBindings(object target)
    {
        var toClear = _bindings.Where(b => ReferenceEquals(b.Key, target)).ToList();
        _bindings.RemoveAll(b => ReferenceEquals(b.Key, target));
        foreach (var binding in toClear)
        {
            binding.Value.Dispose();
        }
    }

    public virtual void ClearAllBindings()
    {
        var toClear = _bindings.ToList();
        _bindings.Clear();
        _delayedActions.Clear();
        foreach (var binding in toClear)
        {
            binding.Value.Dispose();
        }
    }
}
