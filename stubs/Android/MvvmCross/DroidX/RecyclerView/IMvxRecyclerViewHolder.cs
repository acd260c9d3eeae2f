// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxRecyclerViewHolder.
using System.Windows.Input;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView;

public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
{
    object DataContext { get; set; }

    ICommand Click { get; set; }

    ICommand LongClick { get; set; }

    int Id { get; set; }

    void OnAttachedToWindow();

    void OnDetachedFromWindow();

    void OnViewRecycled();
}
