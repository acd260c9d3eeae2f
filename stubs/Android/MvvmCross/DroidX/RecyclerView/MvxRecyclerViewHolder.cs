// Stand-in for MvvmCross's Android platform (no Android workload here): MvxRecyclerViewHolder, a row whose data context is its binding context's and whose item view's clicks run the item commands.
using System.Windows.Input;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView;

public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxRecyclerViewHolder
{
    private readonly IMvxBindingContext _bindingContext;
    private object _cachedDataContext;
    private ICommand _click;
    private ICommand _longClick;
    private bool _clickOverloaded;
    private bool _longClickOverloaded;

    public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
        : base(itemView)
    {
        _bindingContext = context;
    }

    public MvxRecyclerViewHolder(IntPtr handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }

    public IMvxBindingContext BindingContext
    {
        get => _bindingContext;
        set => throw new NotImplementedException("BindingContext is readonly in the list item");
    }

    public object DataContext
    {
        get => _bindingContext.DataContext;
        set => _bindingContext.DataContext = value;
    }

    public int Id { get; set; } = -1;

    /// <summary>
    /// Once a command is set, a click on the item view runs it with the data context.
    /// </summary>
    public ICommand Click
    {
        get => _click;
        set
        {
            _click = value;
            if (_click != null && !_clickOverloaded)
            {
                _clickOverloaded = true;
                ItemView.Click += OnItemViewClick;
            }
        }
    }

    public ICommand LongClick
    {
        get => _longClick;
        set
        {
            _longClick = value;
            if (_longClick != null && !_longClickOverloaded)
            {
                _longClickOverloaded = true;
                ItemView.LongClick += OnItemViewLongClick;
            }
        }
    }

    /// <summary>
    /// Runs the command with the data context when there is one and the command can execute.
    /// </summary>
    protected virtual void ExecuteCommandOnItem(ICommand command)
    {
        var item = DataContext;
        if (command == null || item == null || !command.CanExecute(item))
        {
            return;
        }

        command.Execute(item);
    }

    protected virtual void OnItemViewClick(object sender, EventArgs e)
    {
        ExecuteCommandOnItem(Click);
    }

    protected virtual void OnItemViewLongClick(object sender, View.LongClickEventArgs e)
    {
        ExecuteCommandOnItem(LongClick);
    }

    public virtual void OnAttachedToWindow()
    {
        if (_cachedDataContext != null && DataContext == null)
        {
            DataContext = _cachedDataContext;
        }
    }

    public virtual void OnDetachedFromWindow()
    {
        _cachedDataContext = DataContext;
        DataContext = null;
    }

    public virtual void OnViewRecycled()
    {
        _cachedDataContext = null;
        DataContext = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _bindingContext?.ClearAllBindings();
            _cachedDataContext = null;
            if (ItemView != null)
            {
                if (_clickOverloaded)
                {
                    ItemView.Click -= OnItemViewClick;
                }

                if (_longClickOverloaded)
                {
                    ItemView.LongClick -= OnItemViewLongClick;
                }
            }
        }

        base.Dispose(disposing);
    }
}
