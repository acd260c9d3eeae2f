// Stand-in for Mono.Android (no Android workload here): Android.App.AlertDialog. Its buttons' handlers run when a test calls Click(which) (DialogButtonType values: -1 positive, -2 negative; 0, 1, ... the list items), as a tap on the button or item would.
using Android.Content;
using Android.Views;

namespace Android.App;

public partial class AlertDialog : Dialog
{
    public const int ThemeHoloLight = 3;

    readonly Dictionary<int, EventHandler<DialogClickEventArgs>> _buttons = new();

    protected AlertDialog(Context context)
        : base(context)
    {
    }

    protected AlertDialog(Context context, int themeResId)
        : base(context, themeResId)
    {
    }

    public Java.Lang.ICharSequence TitleFormatted { get; private set; }

    public View View { get; private set; }

    public string Message { get; private set; }

    /// <summary>The texts of the list items (SetItems), or null.</summary>
    public IReadOnlyList<string> Items { get; private set; }

    internal void SetTitle(Java.Lang.ICharSequence title) => TitleFormatted = title;

    internal void SetMessage(string message) => Message = message;

    internal void SetItems(string[] items) => Items = items;

    internal void SetView(View view)
    {
        View = view;
        SetContentView(view);
    }

    internal void SetButton(int whichButton, EventHandler<DialogClickEventArgs> handler) => _buttons[whichButton] = handler;

    /// <summary>Clicks a button: runs its handler and dismisses the dialog; false when there is no such button.</summary>
    public bool Click(int whichButton)
    {
        if (!_buttons.TryGetValue(whichButton, out var handler))
            return false;
        handler?.Invoke(this, new DialogClickEventArgs(whichButton));
        Dismiss();
        return true;
    }
}
