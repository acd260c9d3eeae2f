/*
 * List fragment for a body of water's fish species. It binds the list's items to the view model's
 * Items and clears the options menu before the base class adds to it.
 */
using Android.Views;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Views.FAList;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace RenvaRex.Droid.Views.FishSpecies
{
    public class BodyOfWaterSpeciesFragment : FAListFragment<BodyOfWaterSpeciesFragment, BodyOfWaterSpeciesViewModel>, View.IOnClickListener
    {
        protected override int GetViewResourceId() => Resource.Layout.view_bodyofwater_image_item_list;

        protected override MvxFluentBindingDescriptionSet<BodyOfWaterSpeciesFragment, BodyOfWaterSpeciesViewModel> CreateBindingSet()
        {
            var set = this.CreateBindingSet<BodyOfWaterSpeciesFragment, BodyOfWaterSpeciesViewModel>();
            // The returned set is not applied here.
            set.Bind(_list).For(c => c.ItemsSource).To(vm => vm.Items);
            return set;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Null-conditional: a null menu is passed on to the base call unchanged.
            menu?.Clear();
            base.OnCreateOptionsMenu(menu, inflater);
        }
    }
}
