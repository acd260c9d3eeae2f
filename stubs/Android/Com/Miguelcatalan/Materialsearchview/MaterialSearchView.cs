// Stand-in for the MaterialSearchView Java library behind binding part 001 (no Android workload here): Com.Miguelcatalan.Materialsearchview.MaterialSearchView, a search bar that keeps its listeners and tells them when it is shown, closed or queried.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Miguelcatalan.Materialsearchview;

public partial class MaterialSearchView : FrameLayout
{
    IOnQueryTextListener _onQueryTextListener;
    ISearchViewListener _searchViewListener;
    bool _useSubmitButton;

    public MaterialSearchView(Context context)
        : base(context)
    {
    }

    public MaterialSearchView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public MaterialSearchView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected MaterialSearchView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public bool IsSearchOpen { get; private set; }

    public void SetAdapter(IListAdapter adapter)
    {
    }

    public void SetMenuItem(IMenuItem menuItem)
    {
    }

    public void SetOnQueryTextListener(IOnQueryTextListener listener) => _onQueryTextListener = listener;

    public void SetOnSearchViewListener(ISearchViewListener listener) => _searchViewListener = listener;

    public void SetUseSubmitButton(bool useSubmitButton) => _useSubmitButton = useSubmitButton;

    /// <summary>Taps the submit button, which is there once SetUseSubmitButton(true) was called.</summary>
    public void PerformSubmitButtonClick()
    {
        if (_useSubmitButton)
            _onQueryTextListener?.OnSubmitButtonClicked();
    }

    public void ShowSearch()
    {
        if (IsSearchOpen)
            return;
        IsSearchOpen = true;
        _searchViewListener?.OnSearchViewShown();
    }

    public void CloseSearch()
    {
        if (!IsSearchOpen)
            return;
        IsSearchOpen = false;
        _searchViewListener?.OnSearchViewClosed();
    }

    /// <summary>Types the query: the listener hears the change, and the submit when <paramref name="submit"/> is set.</summary>
    public void SetQuery(string query, bool submit)
    {
        _onQueryTextListener?.OnQueryTextChange(query);
        if (submit)
            _onQueryTextListener?.OnQueryTextSubmit(query);
    }
}
