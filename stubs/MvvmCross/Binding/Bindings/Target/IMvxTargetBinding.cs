// Stand-in for MvvmCross (not served by NuGet here): the view side of a binding.
namespace MvvmCross.Binding.Bindings.Target;

public interface IMvxTargetBinding : IMvxBinding
{
    Type TargetType { get; }

    MvxBindingMode DefaultMode { get; }

    void SetValue(object value);

    /// <summary>
    /// Called once for two-way and one-way-to-source bindings, before ValueChanged is listened to.
    /// </summary>
    void SubscribeToEvents();

    event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
}
