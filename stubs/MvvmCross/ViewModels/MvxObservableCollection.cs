// Stand-in for MvvmCross (not served by NuGet here): the observable collection with range operations.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MvvmCross.ViewModels;

/// <summary>
/// Range operations change the items silently and then raise one Reset notification.
/// </summary>
public class MvxObservableCollection<T> : ObservableCollection<T>
{
    public MvxObservableCollection()
    {
    }

    public MvxObservableCollection(IEnumerable<T> items)
        : base(items)
    {
    }

    /// <summary>
    /// A null items argument throws NullReferenceException inside the change in this stub, unlike
    /// MvvmCross, which throws ArgumentNullException first.
    /// </summary>
    public void AddRange(IEnumerable<T> items)
    {
        ChangeSilently(() =>
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }
        });
    }

    public void RemoveRange(IEnumerable<T> items)
    {
        ChangeSilently(() =>
        {
            foreach (var item in items.ToList())
            {
                Items.Remove(item);
            }
        });
    }

    public void ReplaceWith(IEnumerable<T> items)
    {
        ChangeSilently(() =>
        {
            var newItems = items.ToList();
            Items.Clear();
            foreach (var item in newItems)
            {
                Items.Add(item);
            }
        });
    }

    private void ChangeSilently(Action change)
    {
        CheckReentrancy();
        change();
        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
