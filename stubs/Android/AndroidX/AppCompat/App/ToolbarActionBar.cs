// Stand-in for the AndroidX bindings (no Android workload here): the action bar of an AppCompatActivity that set a toolbar as its action bar.
using Java.Lang;

namespace AndroidX.AppCompat.App;

internal sealed class ToolbarActionBar : ActionBar
{
    private readonly AndroidX.AppCompat.Widget.Toolbar _toolbar;

    public ToolbarActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
    {
        _toolbar = toolbar;
    }

    public override ICharSequence TitleFormatted
    {
        get => _toolbar.TitleFormatted;
        set => _toolbar.TitleFormatted = value;
    }

    public override ICharSequence SubtitleFormatted
    {
        get => _toolbar.SubtitleFormatted;
        set => _toolbar.SubtitleFormatted = value;
    }
}
