// Stand-in for MvvmCross's Android platform (no Android workload here): MvxTemplateSelector<TItem>, the typed base of an app's template selector.
namespace MvvmCross.DroidX.RecyclerView.ItemTemplates;

public abstract class MvxTemplateSelector<TItem> : IMvxTemplateSelector where TItem : class
{
    public int ItemTemplateId { get; set; }

    public int GetItemViewType(object forItemObject) => SelectItemViewType(forItemObject as TItem);

    public abstract int GetItemLayoutId(int fromViewType);

    protected abstract int SelectItemViewType(TItem forItemObject);
}
