// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxTemplateSelector, which picks a row's view type and layout.
namespace MvvmCross.DroidX.RecyclerView.ItemTemplates;

public interface IMvxTemplateSelector
{
    int ItemTemplateId { get; set; }

    int GetItemViewType(object forItemObject);

    int GetItemLayoutId(int fromViewType);
}
