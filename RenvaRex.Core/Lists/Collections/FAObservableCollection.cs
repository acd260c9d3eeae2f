using System.Collections.Specialized;
using System.ComponentModel;
using MvvmCross;
using MvvmCross.Base;

namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// An observable list whose items are kept in sections (see <see cref="SectionedList{T}"/>). Changes
/// are queued on a builder from <see cref="BatchUpdate()"/> (one section) or <see cref="BatchUpdates"/>
/// (several sections) and applied together by ApplyAsync: on the main thread, one batch at a time,
/// between a Start and an End <see cref="OnBatchUpdate"/>, with one Add/Remove/Replace/Move notice
/// for each result of the operations (merged as <see cref="ListChangerCore"/> merges them). Plain
/// Add/Insert/Remove/Clear calls also work and go to the section that holds the index.
/// </summary>
/// <typeparam name="T">Type of the items.</typeparam>
public class FAObservableCollection<T> : ObservableCollection<T>, INotifyBatchUpdate, ICountableList
{
    private readonly SectionedList<T> _sections;
    private readonly SemaphoreSlim _applyLock = new(1, 1);

    /// <summary>
    /// Raised before a batch waits for the main thread; the batch waits for the listeners' task.
    /// </summary>
    public event EventHandler<CompletableEventArgs> OnWantsToUpdate;

    /// <summary>
    /// Raised with Start before and End after the list is edited; the edit waits for the task of
    /// the Start arguments and the caller for the task of the End arguments.
    /// </summary>
    public event EventHandler<BatchUpdateEventArgs> OnBatchUpdate;

    /// <summary>
    /// Raised once a batch has been applied.
    /// </summary>
    public event EventHandler<EventArgs> AfterBatchUpdate;

    public FAObservableCollection()
    {
        _sections = new SectionedList<T>();
    }

    public FAObservableCollection(IEnumerable<T> items)
        : base(items ?? Enumerable.Empty<T>())
    {
        _sections = new SectionedList<T>(Items);
    }

    /// <summary>
    /// When true, batches are applied on the calling thread instead of the main thread.
    /// </summary>
    public bool RunOnBackgroundThread { get; set; }

    /// <summary>
    /// Adds an empty section above all others.
    /// </summary>
    public IListSection<T> CreateTopSection() => _sections.InsertNewSection(0);

    /// <summary>
    /// Adds an empty section below all others.
    /// </summary>
    public IListSection<T> CreateBottomSection() => _sections.CreateNewSection();

    /// <summary>
    /// Starts a batch of changes on the default section.
    /// </summary>
    public ListChanges<T> BatchUpdate() => BatchUpdate(null);

    /// <summary>
    /// Starts a batch of changes on the given section (the default section for null).
    /// </summary>
    public ListChanges<T> BatchUpdate(IListSection<T> section) =>
        new SectionChanges(this, section == null ? SectionPosition<T>.Default() : SectionPosition<T>.Item(section));

    /// <summary>
    /// Starts a batch that can change several sections at once.
    /// </summary>
    public IListChanger<T> BatchUpdates() => new Changer(this);

    protected override void InsertItem(int index, T item)
    {
        var (section, localIndex) = _sections.SectionForInsert(index);
        _sections.ListFor(section).Insert(localIndex, item);
        base.InsertItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
        var (section, localIndex) = _sections.SectionForItem(index);
        _sections.ListFor(section).RemoveAt(localIndex);
        base.RemoveItem(index);
    }

    protected override void SetItem(int index, T item)
    {
        var (section, localIndex) = _sections.SectionForItem(index);
        _sections.ListFor(section)[localIndex] = item;
        base.SetItem(index, item);
    }

    protected override void MoveItem(int oldIndex, int newIndex)
    {
        var (fromSection, fromIndex) = _sections.SectionForItem(oldIndex);
        T item = _sections.ListFor(fromSection)[fromIndex];
        _sections.ListFor(fromSection).RemoveAt(fromIndex);
        var (toSection, toIndex) = _sections.SectionForInsert(newIndex);
        _sections.ListFor(toSection).Insert(toIndex, item);
        base.MoveItem(oldIndex, newIndex);
    }

    protected override void ClearItems()
    {
        _sections.ClearItems();
        base.ClearItems();
    }

    /// <summary>
    /// Tells the listeners that the whole list changed.
    /// </summary>
    internal void NotifyReset()
    {
        OnCountChanged();
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Tells the listeners that the item at the index was replaced (by itself when it only has to
    /// be shown again).
    /// </summary>
    internal void NotifyReplaced(int index)
    {
        T item = Items[index];
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, item, index));
    }

    /// <summary>
    /// Runs the queued operations on the sections (<paramref name="execute"/>, which returns the
    /// results in the order they happened, see <see cref="ListChanger{T}"/>) and then replays those
    /// results on the flat list, one notice each, between a Start and an End
    /// <see cref="OnBatchUpdate"/>. Cancellation is checked before the batch starts; once Start is
    /// raised the batch runs to its end.
    /// </summary>
    private async Task ApplyAsync(Func<SectionedList<T>, IReadOnlyList<OperationResult>> execute, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        var wantsToUpdate = new CompletableEventArgs();
        OnWantsToUpdate?.Invoke(this, wantsToUpdate);
        await wantsToUpdate.Task;

        Func<Task> apply = async () =>
        {
            await _applyLock.WaitAsync();
            try
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                await RaiseBatchUpdate(BatchUpdateState.Start);

                IReadOnlyList<OperationResult> results = execute(_sections);
                Replay(results, _sections.Flatten());

                await RaiseBatchUpdate(BatchUpdateState.End);
            }
            finally
            {
                _applyLock.Release();
            }

            AfterBatchUpdate?.Invoke(this, EventArgs.Empty);
        };

        await (RunOnBackgroundThread ? apply() : InvokeOnMainThreadAsync(apply));
    }

    /// <summary>
    /// Makes the flat list hold <paramref name="final"/> by applying the results in order, each with
    /// its notice: Add, Remove, Replace and Move; a Refresh changes no item and notifies a Replace of
    /// the items by themselves, so a loop over the list may refresh its items. The items
    /// an Add or a Replace brings in are found first by playing the results on placeholders: the
    /// places they end at in the final list hold them. When the results do not lead to the final
    /// list, the list is set to it with one Reset notice.
    /// </summary>
    private void Replay(IReadOnlyList<OperationResult> results, List<T> final)
    {
        var slots = Items.Select(item => new Slot(item, false)).ToList();
        var brought = new List<List<Slot>>(results.Count);
        bool consistent = true;

        foreach (OperationResult result in results)
        {
            var newSlots = new List<Slot>();
            int start = result.StartIndex;
            int count = result.Count;
            switch (result.Type)
            {
                case OperationType.Add when start >= 0 && start <= slots.Count:
                    newSlots.AddRange(Enumerable.Range(0, count).Select(_ => new Slot(default, true)));
                    slots.InsertRange(start, newSlots);
                    break;
                case OperationType.Remove when start >= 0 && start + count <= slots.Count:
                    slots.RemoveRange(start, count);
                    break;
                case OperationType.Refresh when start >= 0 && start + count <= slots.Count:
                    break;
                case OperationType.Replace when start >= 0 && start + count <= slots.Count:
                    for (int i = 0; i < count; i++)
                    {
                        var slot = new Slot(default, true);
                        slots[start + i] = slot;
                        newSlots.Add(slot);
                    }
                    break;
                case OperationType.Move when start >= 0 && start < slots.Count && result.TargetIndex >= 0 && result.TargetIndex < slots.Count:
                    Slot moved = slots[start];
                    slots.RemoveAt(start);
                    slots.Insert(result.TargetIndex, moved);
                    break;
                default:
                    consistent = false;
                    break;
            }

            if (!consistent)
            {
                break;
            }

            brought.Add(newSlots);
        }

        consistent = consistent && slots.Count == final.Count;
        var comparer = EqualityComparer<T>.Default;
        for (int i = 0; consistent && i < slots.Count; i++)
        {
            if (slots[i].IsNew)
            {
                slots[i].Item = final[i];
            }
            else if (!comparer.Equals(slots[i].Item, final[i]))
            {
                consistent = false;
            }
        }

        if (!consistent)
        {
            Items.Clear();
            foreach (T item in final)
            {
                Items.Add(item);
            }
            NotifyReset();
            return;
        }

        for (int index = 0; index < results.Count; index++)
        {
            OperationResult result = results[index];
            int start = result.StartIndex;
            var newItems = brought[index].Select(slot => slot.Item).ToList();
            switch (result.Type)
            {
                case OperationType.Add:
                    if (newItems.Count == 0)
                    {
                        break;
                    }
                    for (int i = 0; i < newItems.Count; i++)
                    {
                        Items.Insert(start + i, newItems[i]);
                    }
                    OnCountChanged();
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItems, start));
                    break;
                case OperationType.Remove:
                    if (result.Count == 0)
                    {
                        break;
                    }
                    var removed = Items.Skip(start).Take(result.Count).ToList();
                    for (int i = 0; i < removed.Count; i++)
                    {
                        Items.RemoveAt(start);
                    }
                    OnCountChanged();
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, start));
                    break;
                case OperationType.Refresh:
                    var refreshed = Items.Skip(start).Take(result.Count).ToList();
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, refreshed, refreshed, start));
                    break;
                case OperationType.Replace:
                    if (newItems.Count == 0)
                    {
                        break;
                    }
                    var replaced = Items.Skip(start).Take(newItems.Count).ToList();
                    for (int i = 0; i < newItems.Count; i++)
                    {
                        Items[start + i] = newItems[i];
                    }
                    OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItems, replaced, start));
                    break;
                case OperationType.Move:
                    T item = Items[start];
                    Items.RemoveAt(start);
                    Items.Insert(result.TargetIndex, item);
                    OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, result.TargetIndex, start));
                    break;
            }
        }
    }

    private void OnCountChanged()
    {
        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
    }

    private async Task RaiseBatchUpdate(BatchUpdateState state)
    {
        if (OnBatchUpdate != null)
        {
            var args = new BatchUpdateEventArgs(state);
            OnBatchUpdate(this, args);
            await args.Task;
        }
    }

    /// <summary>
    /// Runs inline when no dispatcher is registered or the caller is already on the main thread.
    /// </summary>
    private static Task InvokeOnMainThreadAsync(Func<Task> action)
    {
        if (Mvx.IoCProvider != null
            && Mvx.IoCProvider.TryResolve<IMvxMainThreadAsyncDispatcher>(out var dispatcher)
            && !dispatcher.IsOnMainThread)
        {
            return dispatcher.ExecuteOnMainThreadAsync(action, false);
        }

        return action();
    }

    /// <summary>
    /// A place in the flat list while results are played on placeholders; a new one takes the item
    /// of the final list at the place it ends at.
    /// </summary>
    private sealed class Slot(T item, bool isNew)
    {
        public T Item { get; set; } = item;

        public bool IsNew { get; } = isNew;
    }

    /// <summary>
    /// The builder handed out by BatchUpdate: applying it applies its operations to one section.
    /// </summary>
    private sealed class SectionChanges(FAObservableCollection<T> collection, SectionPosition<T> position) : ListChanges<T>
    {
        public override Task ApplyAsync(CancellationToken cancellationToken) =>
            new Changer(collection).WithSection(position, this).ApplyAsync(cancellationToken);
    }

    /// <summary>
    /// The changer handed out by BatchUpdates: collects builders per section position
    /// (<see cref="ListChanger{T}"/>) and applies them together, in results that follow one another.
    /// </summary>
    private sealed class Changer(FAObservableCollection<T> collection) : ListChanger<T>
    {
        public override Task ApplyAsync(CancellationToken cancellationToken) =>
            collection.ApplyAsync(sections => Execute(false, sections), cancellationToken);
    }
}
