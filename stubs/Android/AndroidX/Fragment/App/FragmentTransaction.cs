// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.FragmentTransaction; Commit runs it at once, and a transaction added to the back stack can be undone.
namespace AndroidX.Fragment.App;

public class FragmentTransaction : Java.Lang.Object
{
    private readonly FragmentManager _manager;
    private readonly List<Action> _operations = new();
    private readonly List<(Fragment Fragment, int ContainerViewId, string Tag)> _added = new();
    private readonly List<(Fragment Fragment, int ContainerViewId, string Tag)> _removed = new();
    private readonly List<(Fragment Fragment, bool Hidden)> _visibility = new();
    private bool _committed;

    internal FragmentTransaction(FragmentManager manager)
    {
        _manager = manager;
    }

    internal bool AddedToBackStack { get; private set; }

    internal string Name { get; private set; }

    public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

    public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

    public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
    {
        _operations.Add(() => DoAdd(fragment, containerViewId, tag));
        return this;
    }

    public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

    /// <summary>
    /// Removes the fragments in the container, then adds the fragment there.
    /// </summary>
    public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
    {
        _operations.Add(() =>
        {
            foreach (var existing in _manager.AddedIn(containerViewId))
            {
                if (existing != fragment)
                {
                    DoRemove(existing);
                }
            }

            DoAdd(fragment, containerViewId, tag);
        });
        return this;
    }

    public FragmentTransaction Remove(Fragment fragment)
    {
        _operations.Add(() => DoRemove(fragment));
        return this;
    }

    public FragmentTransaction Show(Fragment fragment)
    {
        _operations.Add(() => DoSetHidden(fragment, false));
        return this;
    }

    public FragmentTransaction Hide(Fragment fragment)
    {
        _operations.Add(() => DoSetHidden(fragment, true));
        return this;
    }

    public FragmentTransaction AddToBackStack(string name)
    {
        AddedToBackStack = true;
        Name = name;
        return this;
    }

    /// <summary>
    /// Animation, transition and reordering settings are dropped in this stub, so nothing animates.
    /// </summary>
    public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

    public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

    public FragmentTransaction SetTransition(int transit) => this;

    public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

    /// <summary>
    /// Runs the operations at once and never checks saved state; in AndroidX, Commit schedules the
    /// transaction for later and throws once the host's state is saved.
    /// </summary>
    public int Commit() => Run();

    public int CommitAllowingStateLoss() => Run();

    public void CommitNow() => Run();

    public void CommitNowAllowingStateLoss() => Run();

    private int Run()
    {
        if (_committed)
        {
            throw new Java.Lang.IllegalStateException("commit already called");
        }

        _committed = true;
        foreach (var operation in _operations)
        {
            operation();
        }

        _manager.Committed(this);
        return AddedToBackStack ? _manager.BackStackEntryCount - 1 : -1;
    }

    /// <summary>
    /// Takes back what the transaction did: removes what it added and adds back what it removed.
    /// </summary>
    internal void Undo()
    {
        foreach (var (fragment, hidden) in Enumerable.Reverse(_visibility))
        {
            _manager.SetHidden(fragment, !hidden);
        }

        foreach (var added in Enumerable.Reverse(_added))
        {
            _manager.RemoveFragment(added.Fragment);
        }

        foreach (var removed in _removed)
        {
            _manager.AddFragment(removed.Fragment, removed.ContainerViewId, removed.Tag);
        }
    }

    private void DoAdd(Fragment fragment, int containerViewId, string tag)
    {
        _manager.AddFragment(fragment, containerViewId, tag);
        _added.Add((fragment, containerViewId, tag));
    }

    private void DoRemove(Fragment fragment)
    {
        if (!fragment.IsAdded)
        {
            return;
        }

        _removed.Add((fragment, fragment.Id, fragment.Tag));
        _manager.RemoveFragment(fragment);
    }

    private void DoSetHidden(Fragment fragment, bool hidden)
    {
        _visibility.Add((fragment, hidden));
        _manager.SetHidden(fragment, hidden);
    }
}
