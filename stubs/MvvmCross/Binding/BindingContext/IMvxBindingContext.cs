// Stand-in for MvvmCross (not served by NuGet here): the binding context contract.
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext;

public interface IMvxBindingContext
{
    event EventHandler DataContextChanged;

    object DataContext { get; set; }

    void DelayBind(Action action);

    void RegisterBinding(object target, IMvxUpdateableBinding binding);

    void ClearBindings(object target);

    void ClearAllBindings();
}
