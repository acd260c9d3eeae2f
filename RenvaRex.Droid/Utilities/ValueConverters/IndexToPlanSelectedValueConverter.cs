/*
 * MvvmCross binding converter that returns true when the bound index equals the converter
 * parameter as an integer. Example: value 2 with parameter "2" gives true, and a null parameter
 * converts to 0.
 */
using System;
using System.Globalization;

using MvvmCross.Converters;

namespace RenvaRex.Droid.Utilities.ValueConverters
{
    public class IndexToPlanSelectedValueConverter : MvxValueConverter<int, bool>
    {
        #region Protected Methods

        protected override bool Convert(int value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return value == System.Convert.ToInt32(parameter);
        }

        #endregion
    }
}
