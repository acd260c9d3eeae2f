// Stand-in for Mono.Android (no Android workload here): Android.Text.AfterTextChangedEventArgs.

namespace Android.Text;

public class AfterTextChangedEventArgs : EventArgs
{
    public AfterTextChangedEventArgs(IEditable editable)
    {
        Editable = editable;
    }

    public IEditable Editable { get; }
}
