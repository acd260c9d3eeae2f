/*
 * Restyles rows of a manufacturer list after the shared list adapter has bound them. Rows whose
 * item Id is one of two fixed values get a small image, a 16 margin passed through Dp2Pixel, no
 * accessory icon and no item decoration; every other default entity row gets a wider image and an
 * accessory icon.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Controls.FAList.ViewHolders;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Google.Android.Material.Button;


namespace RenvaRex.Droid.Views.TackleGear
{
    public class TackleGearManufacturerAdapter : FAListAdapter
    {
        public TackleGearManufacturerAdapter(RecyclerView recyclerView, IMvxAndroidBindingContext bindingContext, FAListItemViewHolderStyle style = null) : base(recyclerView, bindingContext, style)
        {
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Base binding runs first, so the layout settings below are applied after it.
            base.OnBindViewHolder(holder, position);

            if (holder is FADefaultEntityItemViewHolder)
            {
                // A non-FAListDataItem gives null here; the null-conditional comparisons then fail
                // and the row gets the regular styling.
                var item = GetItem(position) as FAListDataItem;

                // Both branches set all four properties because a recycled holder may still carry
                // a special row's values.
                if (item?.Id == "MyOwnCustomGear" || item?.Id == "BrandIsMissing")
                {
                    (holder as FADefaultEntityItemViewHolder).ImageSize = (24, 24);
                    (holder as FADefaultEntityItemViewHolder).ImageLeftMargin = 16.Dp2Pixel();
                    (holder as FADefaultEntityItemViewHolder).HasAccessoryIcon = false;
                    (holder as FADefaultEntityItemViewHolder).AvoidItemDecoration = true;
                }
                else
                {
                    (holder as FADefaultEntityItemViewHolder).ImageSize = (92, 52);
                    (holder as FADefaultEntityItemViewHolder).ImageLeftMargin = 8.Dp2Pixel();
                    (holder as FADefaultEntityItemViewHolder).HasAccessoryIcon = true;
                    (holder as FADefaultEntityItemViewHolder).AvoidItemDecoration = false;
                }
            }
        }
    }
}
