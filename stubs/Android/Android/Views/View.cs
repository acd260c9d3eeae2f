// Stand-in for Mono.Android (no Android workload here): Android.Views.View, a view that remembers what is set on it, raises its events when a test performs them, and hands out a kept child per id.
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views;

public partial class View : Java.Lang.Object
{
    static int _nextGeneratedId = 0x00FF0000;

    readonly Dictionary<int, View> _lookedUp = new();
    IOnClickListener _onClickListener;
    IOnLongClickListener _onLongClickListener;
    IOnTouchListener _onTouchListener;
    ViewTreeObserver _viewTreeObserver;
    float _translationX;
    float _translationY;

    public View(Context context)
    {
        Context = context;
    }

    public View(Context context, IAttributeSet attrs)
        : this(context)
    {
    }

    public View(Context context, IAttributeSet attrs, int defStyleAttr)
        : this(context)
    {
    }

    public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : this(context)
    {
    }

    protected View(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public Context Context { get; }

    public Resources Resources => Context?.Resources;

    public virtual int Id { get; set; }

    public virtual ViewStates Visibility { get; set; }

    public IViewParent Parent { get; internal set; }

    /// <summary>The top of the views this one hangs in.</summary>
    public View RootView => Parent is View parent ? parent.RootView : this;

    public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

    public virtual Java.Lang.Object Tag { get; set; }

    public virtual bool Enabled { get; set; } = true;

    public bool Clickable { get; set; }

    public bool Focusable { get; set; }

    public virtual bool Selected { get; set; }

    public bool KeepScreenOn { get; set; }

    public float Alpha { get; set; } = 1;

    public float Rotation { get; set; }

    public bool ClipToOutline { get; set; }

    public ViewOutlineProvider OutlineProvider { get; set; }

    public virtual string ContentDescription { get; set; }

    public Drawable Background { get; set; }

    public TouchDelegate TouchDelegate { get; set; }

    public bool IsInEditMode => false;

    public bool HasFocus { get; private set; }

    public StatusBarVisibility SystemUiVisibility { get; set; }

    public int Left { get; set; }

    public int Top { get; set; }

    public int Right { get; set; }

    public int Bottom { get; set; }

    public int Width => Right - Left;

    public int Height => Bottom - Top;

    public int MeasuredWidth { get; private set; }

    public int MeasuredHeight { get; private set; }

    public int PaddingLeft { get; private set; }

    public int PaddingTop { get; private set; }

    public int PaddingRight { get; private set; }

    public int PaddingBottom { get; private set; }

    public int ScrollX { get; private set; }

    public int ScrollY { get; private set; }

    /// <summary>No window here: there is no token to give.</summary>
    public IBinder WindowToken => null;

    public WindowInsets RootWindowInsets => null;

    /// <summary>One observer per view, so listeners added to it can be removed again.</summary>
    public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ??= new ViewTreeObserver();

    public event EventHandler Click;

    public event EventHandler<LongClickEventArgs> LongClick;

    public event EventHandler<TouchEventArgs> Touch;

    public event EventHandler<FocusChangeEventArgs> FocusChange;

    public event EventHandler<LayoutChangeEventArgs> LayoutChange;

    /// <summary>The left edge plus the translation SetX made.</summary>
    public float GetX() => Left + _translationX;

    public float GetY() => Top + _translationY;

    public void SetX(float x)
    {
        _translationX = x - Left;
    }

    public void SetY(float y)
    {
        _translationY = y - Top;
    }

    public void SetPadding(int left, int top, int right, int bottom)
    {
        PaddingLeft = left;
        PaddingTop = top;
        PaddingRight = right;
        PaddingBottom = bottom;
    }

    public virtual void SetBackgroundColor(Color color)
    {
        Background = new ColorDrawable(color);
    }

    public virtual void SetBackgroundResource(int resid)
    {
    }

    /// <summary>Lays the view out at the given box, as a parent's layout pass would, and tells the view and its LayoutChange handlers.</summary>
    public void Layout(int l, int t, int r, int b)
    {
        int oldL = Left, oldT = Top, oldR = Right, oldB = Bottom;
        Left = l;
        Top = t;
        Right = r;
        Bottom = b;
        var changed = l != oldL || t != oldT || r != oldR || b != oldB;
        if (r - l != oldR - oldL || b - t != oldB - oldT)
            OnSizeChanged(r - l, b - t, oldR - oldL, oldB - oldT);
        OnLayout(changed, l, t, r, b);
        LayoutChange?.Invoke(this, new LayoutChangeEventArgs(this, l, t, r, b, oldL, oldT, oldR, oldB));
    }

    protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
    {
    }

    /// <summary>No layout engine: the measured size is the size the spec carries (0 when unspecified or at most, or for MatchParent or WrapContent).</summary>
    public void Measure(int widthMeasureSpec, int heightMeasureSpec)
    {
        OnMeasure(widthMeasureSpec, heightMeasureSpec);
    }

    protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        SetMeasuredDimension(SizeOf(widthMeasureSpec), SizeOf(heightMeasureSpec));

        static int SizeOf(int measureSpec) => measureSpec < 0 ? 0 : measureSpec & 0x3FFFFFFF;
    }

    protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
    {
        MeasuredWidth = measuredWidth;
        MeasuredHeight = measuredHeight;
    }

    protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
    {
    }

    /// <summary>Draws the view (OnDraw) and its children (DispatchDraw) onto the canvas, which keeps nothing here.</summary>
    public virtual void Draw(Canvas canvas)
    {
        OnDraw(canvas);
        DispatchDraw(canvas);
    }

    protected virtual void OnDraw(Canvas canvas)
    {
    }

    protected virtual void DispatchDraw(Canvas canvas)
    {
    }

    protected virtual void OnAttachedToWindow()
    {
    }

    protected virtual void OnDetachedFromWindow()
    {
    }

    public virtual void Invalidate()
    {
    }

    public virtual void RequestLayout()
    {
    }

    public void GetHitRect(Rect outRect)
    {
        outRect.Set(Left, Top, Right, Bottom);
    }

    public void GetWindowVisibleDisplayFrame(Rect outRect)
    {
        outRect.Set(0, 0, RootView.Width, RootView.Height);
    }

    public void GetDrawingRect(Rect outRect)
    {
        outRect.Set(ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);
    }

    public virtual void ScrollTo(int x, int y)
    {
        if (x == ScrollX && y == ScrollY)
            return;
        int oldX = ScrollX, oldY = ScrollY;
        ScrollX = x;
        ScrollY = y;
        OnScrollChanged(x, y, oldX, oldY);
    }

    protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
    {
    }

    public void SetWillNotDraw(bool willNotDraw)
    {
    }

    public virtual void SetLayerType(LayerType layerType, Paint paint)
    {
    }

    public void RequestApplyInsets()
    {
    }

    /// <summary>Gives this view the focus and raises FocusChange.</summary>
    public bool RequestFocus()
    {
        if (!HasFocus)
        {
            HasFocus = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
        }
        return true;
    }

    /// <summary>Takes the focus away and raises FocusChange.</summary>
    public virtual void ClearFocus()
    {
        if (!HasFocus)
            return;
        HasFocus = false;
        FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
    }

    /// <summary>Nothing animates here: the animation jumps to its last frame at once.</summary>
    public void StartAnimation(Animations.Animation animation)
    {
        var parent = Parent as View;
        animation.RunToEnd(Width, Height, parent?.Width ?? 0, parent?.Height ?? 0);
    }

    /// <summary>No UI thread here: the action runs at once.</summary>
    public bool Post(Action action)
    {
        action();
        return true;
    }

    public bool Post(Java.Lang.IRunnable action)
    {
        action.Run();
        return true;
    }

    /// <summary>No UI thread here: the action runs at once, without the delay.</summary>
    public bool PostDelayed(Action action, long delayMillis)
    {
        action();
        return true;
    }

    public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis)
    {
        action.Run();
        return true;
    }

    /// <summary>Animation frames never come here, so the action is dropped.</summary>
    public void PostOnAnimation(Java.Lang.IRunnable action)
    {
    }

    public void AddOnLayoutChangeListener(IOnLayoutChangeListener listener)
    {
    }

    public void SetOnApplyWindowInsetsListener(IOnApplyWindowInsetsListener listener)
    {
    }

    public static int GenerateViewId() => Interlocked.Increment(ref _nextGeneratedId);

    /// <summary>The view with this id and type among this view and the views below it (added or looked up before); else a view of type T made now, kept for the id and hung below this view with the layout parameters an inflated child has (wrap content, no margins).</summary>
    public T FindViewById<T>(int id) where T : View => FindViewById(id, typeof(T)) as T;

    public View FindViewById(int id) => FindViewById(id, typeof(View));

    View FindViewById(int id, Type type)
    {
        if (Find(id, type) is { } found)
            return found;
        var made = Create(type, Context);
        if (made == null)
            return null;
        made.Id = id;
        made.Parent = this as IViewParent;
        made.LayoutParameters ??= new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        _lookedUp[id] = made;
        return made;
    }

    View Find(int id, Type type)
    {
        if (id == Id && type.IsInstanceOfType(this))
            return this;
        var below = this is ViewGroup group ? group.Children.Concat(_lookedUp.Values) : _lookedUp.Values;
        foreach (var view in below)
            if (view.Find(id, type) is { } found)
                return found;
        return null;
    }

    /// <summary>Makes a view of the type with its (Context), (Context, IAttributeSet) or parameterless constructor, whichever it has; a plain frame for View groups in general.</summary>
    static View Create(Type type, Context context)
    {
        if (type == typeof(ViewGroup))
            type = typeof(Android.Widget.FrameLayout);
        if (type.IsAbstract)
            return null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const BindingFlags unwrapped = BindingFlags.DoNotWrapExceptions;
        if (type.GetConstructor(flags, [typeof(Context)]) is { } withContext)
            return (View)withContext.Invoke(unwrapped, null, [context], null);
        if (type.GetConstructor(flags, [typeof(Context), typeof(IAttributeSet)]) is { } withAttrs)
            return (View)withAttrs.Invoke(unwrapped, null, [context, null], null);
        return type.GetConstructor(flags, Type.EmptyTypes)?.Invoke(unwrapped, null, null, null) as View;
    }

    public virtual void SetOnClickListener(IOnClickListener l)
    {
        _onClickListener = l;
    }

    public void SetOnLongClickListener(IOnLongClickListener l)
    {
        _onLongClickListener = l;
    }

    public void SetOnTouchListener(IOnTouchListener l)
    {
        _onTouchListener = l;
    }

    /// <summary>Raises Click and calls the click listener; true when either was there.</summary>
    public virtual bool PerformClick()
    {
        var handled = Click != null || _onClickListener != null;
        Click?.Invoke(this, EventArgs.Empty);
        _onClickListener?.OnClick(this);
        return handled;
    }

    public virtual bool PerformLongClick()
    {
        if (LongClick != null)
        {
            var args = new LongClickEventArgs(true);
            LongClick(this, args);
            return args.Handled;
        }
        return _onLongClickListener?.OnLongClick(this) ?? false;
    }

    /// <summary>Hands a touch to the Touch event or the touch listener first, then to OnTouchEvent.</summary>
    public virtual bool DispatchTouchEvent(MotionEvent e)
    {
        if (Touch != null)
        {
            var args = new TouchEventArgs(true, e);
            Touch(this, args);
            if (args.Handled)
                return true;
        }
        else if (_onTouchListener?.OnTouch(this, e) == true)
            return true;
        return OnTouchEvent(e);
    }

    public virtual bool OnTouchEvent(MotionEvent e) => false;
}
