// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.DialogFragment, a fragment shown in its own dialog; dismissing the dialog removes the fragment.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Fragment.App;

public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
{
    public const int StyleNormal = 0;
    public const int StyleNoTitle = 1;
    public const int StyleNoFrame = 2;
    public const int StyleNoInput = 3;

    private bool _dismissed;

    public DialogFragment()
    {
    }

    protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public Dialog Dialog { get; private set; }

    public bool ShowsDialog { get; set; } = true;

    public bool Cancelable { get; set; } = true;

    public int Theme { get; private set; }

    public int Style { get; private set; }

    public Dialog RequireDialog() => Dialog ?? throw new Java.Lang.IllegalStateException($"DialogFragment {this} does not have a Dialog.");

    /// <summary>
    /// Keeps both values as given; AndroidX also selects the panel theme for StyleNoFrame and
    /// StyleNoInput when theme is 0.
    /// </summary>
    public virtual void SetStyle(int style, int theme)
    {
        Style = style;
        Theme = theme;
    }

    public virtual void Show(FragmentManager manager, string tag)
    {
        _dismissed = false;
        manager.BeginTransaction().Add(this, tag).Commit();
    }

    public virtual int Show(FragmentTransaction transaction, string tag)
    {
        _dismissed = false;
        return transaction.Add(this, tag).Commit();
    }

    /// <summary>
    /// Same as Show here; AndroidX commits at once with commitNow.
    /// </summary>
    public virtual void ShowNow(FragmentManager manager, string tag) => Show(manager, tag);

    public virtual void Dismiss() => DismissInternal();

    public virtual void DismissAllowingStateLoss() => DismissInternal();

    private void DismissInternal()
    {
        if (_dismissed)
        {
            return;
        }

        _dismissed = true;
        Dialog?.Dismiss();
        if (IsAdded)
        {
            ParentFragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }
    }

    public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

    /// <summary>
    /// Empty here; AndroidX uses the style to drop the title and, for StyleNoInput, make the window
    /// unfocusable and untouchable.
    /// </summary>
    public virtual void SetupDialog(Dialog dialog, int style)
    {
    }

    public virtual void OnCancel(IDialogInterface dialog)
    {
    }

    /// <summary>
    /// The dialog was dismissed: the fragment is removed.
    /// </summary>
    public virtual void OnDismiss(IDialogInterface dialog)
    {
        DismissInternal();
    }

    internal void CreateDialog()
    {
        if (!ShowsDialog)
        {
            return;
        }

        Dialog = OnCreateDialog(null);
        if (Dialog == null)
        {
            return;
        }

        SetupDialog(Dialog, Style);
        Dialog.SetCancelable(Cancelable);
        Dialog.SetOnCancelListener(this);
        Dialog.SetOnDismissListener(this);
    }

    internal void DestroyDialog()
    {
        var dialog = Dialog;
        Dialog = null;
        if (dialog != null)
        {
            _dismissed = true;
            dialog.SetOnDismissListener(null);
            dialog.Dismiss();
        }
    }
}
