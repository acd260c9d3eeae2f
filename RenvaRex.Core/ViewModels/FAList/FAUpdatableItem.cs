using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// A bindable list item that can ask its owner to redraw it: Update hands the item to the callback
/// given at construction.
/// </summary>
public abstract class FAUpdatableItem : MvxNotifyPropertyChanged, IFAUpdatableItem
{
    private readonly Action<IFAUpdatableItem> _update;

    protected FAUpdatableItem(Action<IFAUpdatableItem> update)
    {
        _update = update;
    }

    public void Update()
    {
        _update?.Invoke(this);
    }
}
