// Stand-in for the MaterialSearchView Java library behind binding part 001 (no Android workload here): Com.Miguelcatalan.Materialsearchview.MaterialSearchView.IOnQueryTextListener.

namespace Com.Miguelcatalan.Materialsearchview;

public partial class MaterialSearchView
{
    public interface IOnQueryTextListener
    {
        bool OnQueryTextChange(string newText);

        bool OnQueryTextSubmit(string query);

        void OnSubmitButtonClicked();
    }
}
