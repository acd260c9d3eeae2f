// Stand-in for Mono.Android (no Android workload here): Android.Content.DialogClickEventArgs.
namespace Android.Content;

public class DialogClickEventArgs : EventArgs
{
    public DialogClickEventArgs(int which)
    {
        Which = which;
    }

    public int Which { get; }
}
