// Stand-in for Mono.Android (no Android workload here): Android.App.Dialog. Nothing is drawn: showing marks it shown; its content sits in its window's decor view, whose FindViewById hands out a kept child per id; Cancel and Dismiss raise their events and call their listeners, so a test can drive it.
using Android.Content;
using Android.Views;

namespace Android.App;

public class Dialog : Java.Lang.Object, IDialogInterface
{
    Window _window;
    Android.Widget.FrameLayout _content;
    IDialogInterfaceOnCancelListener _onCancelListener;
    IDialogInterfaceOnDismissListener _onDismissListener;

    public Dialog(Context context)
    {
        Context = context;
    }

    public Dialog(Context context, int themeResId)
        : this(context)
    {
    }

    public Context Context { get; }

    private bool _isShowing;

    /// <summary>Whether the dialog is shown; one on an activity of a process that has ended is gone with it.</summary>
    public bool IsShowing
    {
        get => _isShowing && !OnEndedProcess;
        private set => _isShowing = value;
    }

    private bool OnEndedProcess => Context is Activity activity && ActivityHost.HasEnded(activity);

    public bool Cancelable { get; private set; } = true;

    public event EventHandler CancelEvent;

    public event EventHandler DismissEvent;

    public Window Window => _window ??= new Window(Context);

    Android.Widget.FrameLayout ContentFrame
    {
        get
        {
            if (_content == null)
            {
                _content = new Android.Widget.FrameLayout(Context) { Id = Android.Resource.Id.Content };
                ((ViewGroup)Window.DecorView).AddView(_content);
            }
            return _content;
        }
    }

    public T FindViewById<T>(int id)
        where T : View
        => ContentFrame.RootView.FindViewById<T>(id);

    public void SetContentView(View view)
    {
        ContentFrame.RemoveAllViews();
        ContentFrame.AddView(view);
    }

    public void SetCancelable(bool flag) => Cancelable = flag;

    public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _onCancelListener = listener;

    public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _onDismissListener = listener;

    /// <summary>The dialog shown last (whether still showing or not), so a test can find and answer it.</summary>
    public static Dialog LastShown { get; private set; }

    /// <summary>A dialog on an activity of a process that has ended is not shown.</summary>
    public virtual void Show()
    {
        if (OnEndedProcess)
            return;
        IsShowing = true;
        LastShown = this;
    }

    public virtual void Cancel()
    {
        CancelEvent?.Invoke(this, EventArgs.Empty);
        _onCancelListener?.OnCancel(this);
        Dismiss();
    }

    public virtual void Dismiss()
    {
        if (!IsShowing)
            return;
        IsShowing = false;
        DismissEvent?.Invoke(this, EventArgs.Empty);
        _onDismissListener?.OnDismiss(this);
    }
}
