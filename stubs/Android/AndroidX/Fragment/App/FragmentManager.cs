// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.FragmentManager, which runs a committed transaction at once: an added fragment is attached to the host activity, created, given its view (put in the container of the transaction) and started and resumed; a removed one goes the other way. The back stack undoes transactions on PopBackStack.
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App;

public partial class FragmentManager : Java.Lang.Object
{
    public const int PopBackStackInclusive = 1;

    private readonly Func<FragmentActivity> _host;
    private readonly List<Fragment> _added = new();
    private readonly List<FragmentTransaction> _backStack = new();
    private readonly List<IOnBackStackChangedListener> _backStackListeners = new();

    internal FragmentManager(Func<FragmentActivity> host, Fragment parentFragment)
    {
        _host = host;
        ParentFragment = parentFragment;
    }

    protected FragmentManager(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public event EventHandler BackStackChanged;

    internal Fragment ParentFragment { get; }

    /// <summary>
    /// The fragments added, oldest first (a copy).
    /// </summary>
    public IList<Fragment> Fragments => _added.ToList();

    public int BackStackEntryCount => _backStack.Count;

    /// <summary>
    /// Always false in this stub; in AndroidX this turns true once the host has saved its state.
    /// </summary>
    public bool IsStateSaved => false;

    /// <summary>
    /// Always false in this stub; AndroidX reports true once the manager's host has been destroyed.
    /// </summary>
    public bool IsDestroyed => false;

    public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

    /// <summary>
    /// Commits already ran in this stub, so nothing is ever pending; AndroidX runs its queued
    /// transactions and returns whether any ran.
    /// </summary>
    public bool ExecutePendingTransactions() => false;

    public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);

    /// <summary>
    /// Only added fragments are searched; AndroidX also finds active fragments that a back stack
    /// transaction has removed.
    /// </summary>
    public Fragment FindFragmentByTag(string tag) => tag == null ? null : _added.LastOrDefault(f => f.Tag == tag);

    public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener) => _backStackListeners.Add(listener);

    public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener) => _backStackListeners.Remove(listener);

    /// <summary>
    /// Pops at once in this stub; AndroidX queues the pop to run later on the main thread.
    /// </summary>
    public void PopBackStack() => PopBackStackImmediate();

    public void PopBackStack(string name, int flags) => PopBackStackImmediate(name, flags);

    /// <summary>
    /// Undoes the last transaction that was added to the back stack; false when there is none.
    /// </summary>
    public bool PopBackStackImmediate()
    {
        if (_backStack.Count == 0)
        {
            return false;
        }

        var transaction = _backStack[^1];
        _backStack.RemoveAt(_backStack.Count - 1);
        transaction.Undo();
        OnBackStackChanged();
        return true;
    }

    /// <summary>
    /// Undoes transactions down to the one named (and that one too with PopBackStackInclusive); a null name pops one.
    /// </summary>
    public bool PopBackStackImmediate(string name, int flags)
    {
        if (name == null)
        {
            return (flags & PopBackStackInclusive) != 0 ? PopAll() : PopBackStackImmediate();
        }

        var index = _backStack.FindLastIndex(t => t.Name == name);
        if (index < 0)
        {
            return false;
        }

        var keep = (flags & PopBackStackInclusive) != 0 ? index : index + 1;
        var popped = false;
        while (_backStack.Count > keep)
        {
            var transaction = _backStack[^1];
            _backStack.RemoveAt(_backStack.Count - 1);
            transaction.Undo();
            popped = true;
        }

        if (popped)
        {
            OnBackStackChanged();
        }

        return popped;
    }

    private bool PopAll()
    {
        if (_backStack.Count == 0)
        {
            return false;
        }

        while (_backStack.Count > 0)
        {
            var transaction = _backStack[^1];
            _backStack.RemoveAt(_backStack.Count - 1);
            transaction.Undo();
        }

        OnBackStackChanged();
        return true;
    }

    internal void Committed(FragmentTransaction transaction)
    {
        if (transaction.AddedToBackStack)
        {
            _backStack.Add(transaction);
            OnBackStackChanged();
        }
    }

    private void OnBackStackChanged()
    {
        BackStackChanged?.Invoke(this, EventArgs.Empty);
        foreach (var listener in _backStackListeners.ToList())
        {
            listener.OnBackStackChanged();
        }
    }

    internal void AddFragment(Fragment fragment, int containerViewId, string tag)
    {
        if (_added.Contains(fragment))
        {
            return;
        }

        var activity = _host();
        fragment.ParentFragmentManager = this;
        fragment.Id = containerViewId;
        fragment.Tag = tag ?? fragment.Tag;
        fragment.IsAdded = true;
        fragment.IsRemoving = false;
        fragment.Activity = activity;
        _added.Add(fragment);

        // The fragment goes straight to resumed whatever state the host is in; AndroidX only moves
        // a fragment up to its host's current state.
        fragment.OnAttach(activity);
        fragment.OnCreate(null);
        if (fragment is DialogFragment dialogFragment)
        {
            dialogFragment.CreateDialog();
        }

        var container = containerViewId == 0 ? null : FindContainer(containerViewId);
        if (activity != null)
        {
            var view = fragment.OnCreateView(activity.LayoutInflater, container, null);
            fragment.View = view;
            if (view != null)
            {
                if (fragment is DialogFragment { ShowsDialog: true, Dialog: { } dialog })
                {
                    dialog.SetContentView(view);
                }
                else if (container != null && view.Parent == null)
                {
                    container.AddView(view);
                }

                fragment.OnViewCreated(view, null);
            }
        }

        fragment.OnActivityCreated(null);
        fragment.OnViewStateRestored(null);
        fragment.OnStart();
        if (fragment is DialogFragment { ShowsDialog: true, Dialog: { } shown })
        {
            shown.Show();
        }

        fragment.OnResume();
        fragment.IsResumed = true;
    }

    internal void RemoveFragment(Fragment fragment)
    {
        if (!_added.Remove(fragment))
        {
            return;
        }

        fragment.IsRemoving = true;
        foreach (var child in fragment.ChildFragmentManager._added.ToList())
        {
            fragment.ChildFragmentManager.RemoveFragment(child);
        }

        fragment.IsResumed = false;
        fragment.OnPause();
        fragment.OnStop();
        if (fragment.View != null)
        {
            (fragment.View.Parent as ViewGroup)?.RemoveView(fragment.View);
            fragment.OnDestroyView();
            fragment.View = null;
        }

        if (fragment is DialogFragment dialogFragment)
        {
            dialogFragment.DestroyDialog();
        }

        fragment.OnDestroy();
        fragment.OnDetach();
        fragment.IsAdded = false;
        fragment.IsRemoving = false;
        fragment.Activity = null;
    }

    internal IEnumerable<Fragment> AddedIn(int containerViewId) => _added.Where(f => f.Id == containerViewId).ToList();

    internal void SetHidden(Fragment fragment, bool hidden)
    {
        if (fragment.IsHidden == hidden)
        {
            return;
        }

        fragment.IsHidden = hidden;
        if (fragment.View != null)
        {
            fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
        }

        fragment.OnHiddenChanged(hidden);
    }

    /// <summary>
    /// The view with that id in the parent fragment's view, or else in the host activity.
    /// </summary>
    private ViewGroup FindContainer(int containerViewId)
    {
        if (ParentFragment != null)
        {
            return ParentFragment.View?.FindViewById<ViewGroup>(containerViewId);
        }

        return _host()?.FindViewById<ViewGroup>(containerViewId);
    }
}
