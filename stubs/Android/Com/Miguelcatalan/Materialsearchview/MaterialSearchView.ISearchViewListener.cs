// Stand-in for the MaterialSearchView Java library behind binding part 001 (no Android workload here): Com.Miguelcatalan.Materialsearchview.MaterialSearchView.ISearchViewListener.

namespace Com.Miguelcatalan.Materialsearchview;

public partial class MaterialSearchView
{
    public interface ISearchViewListener
    {
        void OnSearchViewClosed();

        void OnSearchViewShown();
    }
}
