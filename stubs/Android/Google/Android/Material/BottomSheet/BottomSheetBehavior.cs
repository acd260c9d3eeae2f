// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.BottomSheet.BottomSheetBehavior, which keeps its state and tells its callbacks when the state is set to another one (nothing slides here).
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;

namespace Google.Android.Material.BottomSheet;

public partial class BottomSheetBehavior : CoordinatorLayout.Behavior
{
    public const int StateDragging = 1;
    public const int StateSettling = 2;
    public const int StateExpanded = 3;
    public const int StateCollapsed = 4;
    public const int StateHidden = 5;
    public const int StateHalfExpanded = 6;
    public const int PeekHeightAuto = -1;

    private static readonly ConditionalWeakTable<View, BottomSheetBehavior> _attached = new();

    private readonly List<BottomSheetCallback> _callbacks = new();
    private int _state = StateCollapsed;
    private View _bottomSheet;

    public BottomSheetBehavior()
    {
    }

    public BottomSheetBehavior(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected BottomSheetBehavior(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Setting another state tells the callbacks (OnStateChanged) with the sheet's view.
    /// </summary>
    public virtual int State
    {
        get => _state;
        set
        {
            if (_state == value)
            {
                return;
            }

            _state = value;
            foreach (var callback in _callbacks.ToList())
            {
                callback.OnStateChanged(_bottomSheet, value);
            }
        }
    }

    public virtual int PeekHeight { get; set; } = PeekHeightAuto;

    public virtual bool Hideable { get; set; }

    public virtual bool SkipCollapsed { get; set; }

    public virtual bool Draggable { get; set; } = true;

    public virtual bool FitToContents { get; set; } = true;

    public virtual float HalfExpandedRatio { get; set; } = 0.5f;

    public virtual int ExpandedOffset { get; set; }

    /// <summary>
    /// The behavior of the view: the one in its CoordinatorLayout.LayoutParams, or one kept for the view.
    /// </summary>
    public static BottomSheetBehavior From(View view)
    {
        var behavior = (view.LayoutParameters as CoordinatorLayout.LayoutParams)?.Behavior as BottomSheetBehavior
            ?? _attached.GetValue(view, _ => new BottomSheetBehavior());
        behavior._bottomSheet = view;
        return behavior;
    }

    public virtual void SetBottomSheetCallback(BottomSheetCallback callback)
    {
        _callbacks.Clear();
        if (callback != null)
        {
            _callbacks.Add(callback);
        }
    }

    public virtual void AddBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Add(callback);

    public virtual void RemoveBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Remove(callback);
}
