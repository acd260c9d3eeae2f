/*
 * Declares a two-value command style enum and a divided view holder contract that adds a flag for
 * avoiding item decoration.
 */
using Android.Views.InputMethods;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Animations;
using RenvaRex.Droid.Common.UI;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.FAList.Utils
{
    public enum CommandStyle
    {
        Default,
        Clear
    }

    public interface IConfigurableDividedViewHolder : IDividedViewHolder
    {
        bool AvoidItemDecoration { get; }

    }
}
