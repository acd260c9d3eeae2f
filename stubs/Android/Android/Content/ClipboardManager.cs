// Stand-in for Mono.Android (no Android workload here): Android.Content.ClipboardManager, one clipboard for the program.
namespace Android.Content;

public class ClipboardManager : Java.Lang.Object
{
    static ClipData _primaryClip;

    internal ClipboardManager()
    {
    }

    public ClipData PrimaryClip
    {
        get => _primaryClip;
        set => _primaryClip = value;
    }
}
