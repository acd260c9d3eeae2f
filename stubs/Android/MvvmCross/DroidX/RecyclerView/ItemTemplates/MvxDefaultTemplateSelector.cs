// Stand-in for MvvmCross's Android platform (no Android workload here): MvxDefaultTemplateSelector, one layout for every row.
namespace MvvmCross.DroidX.RecyclerView.ItemTemplates;

public class MvxDefaultTemplateSelector : IMvxTemplateSelector
{
    public MvxDefaultTemplateSelector()
    {
    }

    public MvxDefaultTemplateSelector(int itemTemplateId)
    {
        ItemTemplateId = itemTemplateId;
    }

    public int ItemTemplateId { get; set; }

    public int GetItemViewType(object forItemObject) => 0;

    public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
}
