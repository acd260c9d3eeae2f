// Stand-in for MvvmCross (not served by NuGet here): the value a target binding reports when its view changed.
namespace MvvmCross.Binding.Bindings.Target;

public class MvxTargetChangedEventArgs : EventArgs
{
    public MvxTargetChangedEventArgs(object value)
    {
        Value = value;
    }

    public object Value { get; private set; }
}
