// Stand-in for Mono.Android (no Android workload here): Android.Widget.TextView, a view that keeps its text and tells its watchers and handlers when it changes.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget;

public partial class TextView : View
{
    readonly List<ITextWatcher> _watchers = new();
    ICharSequence _text = new Java.Lang.String(string.Empty);

    public TextView(Context context)
        : base(context)
    {
    }

    public TextView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TextView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected TextView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public event EventHandler<TextChangedEventArgs> TextChanged;

    public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

    public event EventHandler<EditorActionEventArgs> EditorAction;

    /// <summary>The text shown; never null, as on Android.</summary>
    public string Text
    {
        get => _text.ToString();
        set => TextFormatted = new Java.Lang.String(value ?? string.Empty);
    }

    public ICharSequence TextFormatted
    {
        get => _text;
        set => SetText(value, BufferType.Normal);
    }

    public string Hint { get; set; }

    public InputTypes InputType { get; set; }

    public float TextSize { get; set; }

    public GravityFlags Gravity { get; set; }

    public PaintFlags PaintFlags { get; set; }

    public Typeface Typeface { get; set; }

    public IMovementMethod MovementMethod { get; set; }

    public ITransformationMethod TransformationMethod { get; set; }

    public int CompoundDrawablePadding { get; set; }

    /// <summary>The paint the text is measured and drawn with.</summary>
    public TextPaint Paint { get; } = new TextPaint();

    public virtual int MaxLines { get; private set; } = int.MaxValue;

    /// <summary>No text layout here.</summary>
    public Layout Layout => null;

    /// <summary>
    /// Always 0 here, since there is no layout; Android counts the laid-out lines.
    /// </summary>
    public int LineCount => 0;

    public virtual int Baseline => -1;

    /// <summary>
    /// These equal the plain padding here; Android also adds the room taken by compound drawables.
    /// </summary>
    public int TotalPaddingLeft => PaddingLeft;

    public int TotalPaddingTop => PaddingTop;

    public int TotalPaddingRight => PaddingRight;

    public void SetText(string text, BufferType type) => SetText(new Java.Lang.String(text ?? string.Empty), type);

    /// <summary>Keeps the text and tells the watchers and the TextChanged and AfterTextChanged handlers.</summary>
    public virtual void SetText(ICharSequence text, BufferType type)
    {
        var before = _text;
        var after = Store(text ?? new Java.Lang.String(string.Empty));
        foreach (var watcher in _watchers.ToArray())
            watcher.BeforeTextChanged(before, 0, before.Length(), after.Length());
        _text = after;
        foreach (var watcher in _watchers.ToArray())
            watcher.OnTextChanged(after, 0, before.Length(), after.Length());
        TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, before.Length(), after.Length()));
        var editable = after as IEditable;
        foreach (var watcher in _watchers.ToArray())
            watcher.AfterTextChanged(editable);
        AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
    }

    /// <summary>What the view keeps of a text it is given; an EditText keeps an editable copy.</summary>
    private protected virtual ICharSequence Store(ICharSequence text) => text;

    public void AddTextChangedListener(ITextWatcher watcher)
    {
        _watchers.Add(watcher);
    }

    public void RemoveTextChangedListener(ITextWatcher watcher)
    {
        _watchers.Remove(watcher);
    }

    /// <summary>Sends an editor action (the keyboard's Done, Next, ...) to the EditorAction handlers.</summary>
    public virtual void OnEditorAction(ImeAction actionCode)
    {
        EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
    }

    public virtual void SetMaxLines(int maxLines)
    {
        MaxLines = maxLines;
    }

    public void SetSingleLine(bool singleLine)
    {
        // Only MaxLines changes here; Android also changes the input type and shows new lines as
        // spaces.
        MaxLines = singleLine ? 1 : int.MaxValue;
    }

    /// <summary>
    /// This and the other setters below with empty bodies change nothing here; on Android they
    /// restyle the text.
    /// </summary>
    public void SetTextColor(Color color)
    {
    }

    public void SetTextColor(ColorStateList colors)
    {
    }

    public void SetHighlightColor(Color color)
    {
    }

    public void SetLineSpacing(float add, float mult)
    {
    }

    public void SetTypeface(Typeface tf)
    {
        Typeface = tf;
    }

    /// <summary>
    /// Ignored here, so text set later is never filtered, unlike Android, where each filter may
    /// change or reject it.
    /// </summary>
    public void SetFilters(IInputFilter[] filters)
    {
    }

    public virtual void SetHeight(int pixels)
    {
    }

    public virtual void SetWidth(int pixels)
    {
    }

    public void SetTextAppearance(int resId)
    {
    }

    public void SetTextAppearance(Context context, int resId)
    {
    }
}
