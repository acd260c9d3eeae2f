// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewGroup, a view that keeps the children added to it.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views;

public abstract partial class ViewGroup : View, IViewParent
{
    readonly List<View> _children = new();

    protected ViewGroup(Context context)
        : base(context)
    {
    }

    protected ViewGroup(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    internal IReadOnlyList<View> Children => _children;

    public DescendantFocusability DescendantFocusability { get; set; }

    public int ChildCount => _children.Count;

    public int IndexOfChild(View child) => _children.IndexOf(child);

    public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

    public virtual void AddView(View child) => AddView(child, -1);

    public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

    public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

    public virtual void AddView(View child, int index, LayoutParams @params)
    {
        child.LayoutParameters = @params;
        AddView(child, index);
    }

    /// <summary>
    /// Android throws when the child already has a parent or when the index is past the end, but
    /// this stub appends such an index and re-parents the child without any check.
    /// </summary>
    public virtual void AddView(View child, int index)
    {
        if (index < 0 || index > _children.Count)
            _children.Add(child);
        else
            _children.Insert(index, child);
        child.Parent = this;
    }

    public virtual void RemoveView(View view)
    {
        if (_children.Remove(view))
            view.Parent = null;
    }

    public virtual void RemoveAllViews()
    {
        foreach (var child in _children)
            child.Parent = null;
        _children.Clear();
    }

    public virtual void BringChildToFront(View child)
    {
        if (_children.Remove(child))
            _children.Add(child);
    }

    public void SetClipChildren(bool clipChildren)
    {
    }

    /// <summary>
    /// This body is empty here, while Android also passes the request up to the parent.
    /// </summary>
    public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
    {
    }

    public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
}
