/*
 * Shows an element only when the bound Mode equals the Mode given as the converter parameter and
 * collapses it for any other value, so one converter can serve several mode-specific panels.
 */
using System;
using System.Globalization;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.TackleGear;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace RenvaRex.Core.ViewModels.TackleGear.Search
{
    public class SearchModeToVisibilityConverter : MvxBaseVisibilityValueConverter<Mode>
    {
        protected override MvxVisibility Convert(Mode value, object parameter, CultureInfo culture)
        {
            return value != (Mode)parameter ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
