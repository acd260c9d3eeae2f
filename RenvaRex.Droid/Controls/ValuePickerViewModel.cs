/*
 * Shows a modal dialog for picking a typed value and returns the chosen value as a task.
 * ShowPickerAsync builds a SubViewItem from the preferences, copies in limits and units when
 * metadata is given, and casts the item's converter to the requested type. It then loads the
 * default value into the converter and builds the picker view around the item. The converter's
 * PropertyChanged event updates the title line, and UnitsChanged rebuilds the wheels. Done returns
 * the converter's current value and Cancel returns default(TReturnType).
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Text;
using RenvaRex.Core.Converters.SubViewItemConverters;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Droid.Services;
using RenvaRex.Droid.Utilities.Helpers;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace RenvaRex.Droid.Controls
{
    public class ValuePickerViewModel<TReturnType>
    {
        private TaskCompletionSource<TReturnType> _completedTCS;
        private IPreferencesModel _preferences;
        private IMvxAndroidCurrentTopActivity _currentTopActivity;
        private SubViewItem _item;
        private ISubViewItemConverter<TReturnType> _converter;
        private SubViewItemPickerView _pickerView;

        public ValuePickerViewModel()
        {
            _currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
        }

        /// <summary>
        /// Depth shortcut that passes no metadata, so the item keeps its own limits and units.
        /// </summary>
        public Task<TReturnType> ShowDepthPickerAsync(IPreferencesModel preferences, string title, TReturnType depth)
        {
            return ShowPickerAsync(preferences, title, PostMetaData.EntryTypes.Depth, depth, null);
        }

        public Task<TReturnType> ShowPickerAsync(IPreferencesModel preferences, string title, PostMetaData.EntryTypes entryType ,TReturnType defaultValue, PostMetaData metadata = null)
        {
            // Each call replaces the completion source and item, so one instance serves one open
            // dialog at a time.
            _completedTCS = new TaskCompletionSource<TReturnType>();

            _preferences  = preferences;
            _item = new SubViewItem(preferences);

            if(metadata != null)
            {
                _item.Max = metadata.MaxValue;
                _item.Min = metadata.MinValue;
                _item.Step = metadata.Step;
                _item.StorageUnitType = metadata.StorageUnitType;
                _item.PickerType = metadata.PickerType;
                _item.ModelPropertyType = metadata.PropertyType;
                _item.MetricDisplayUnit = metadata.MetricDisplayUnit;
            }

            _item.Caption = title;
            _item.CaptionKeyValue = title;
            _item.EntryType = entryType;
            // A converter of another type makes this cast null, which the next check turns into an
            // exception.
            _converter = _item.SubViewConverter as ISubViewItemConverter<TReturnType>;

            if (_converter == null)
                throw new Exception("Mis-match between ViewPickerViewModel and SubConverter for Depth Type");

            // Set before the view is built, because the view's constructor reads the converter's
            // title and default rows.
            _converter.SetValue(defaultValue);

            _converter.UnitsChanged += SubViewConverter_UnitsChanged;
            _converter.PropertyChanged += SubViewConverter_PropertyChanged;

            _pickerView = new SubViewItemPickerView(_currentTopActivity.Activity, _item);

            AlertDialog.Builder dialog = new AlertDialog.Builder(_currentTopActivity.Activity);

            var titleFormatted = $"<font color='#07819e'>{title}</font>".ToSpanned();

            dialog.SetTitle(titleFormatted);

            dialog.SetCancelable(false);

            dialog.SetView(_pickerView);

            dialog.SetNegativeButton("Cancel", (sndr, args) =>
            {
                lock (this)
                {
                    // Cancel yields default(TReturnType), such as 0 for numbers or null for
                    // reference types.
                    _completedTCS.SetResult(default(TReturnType));
                    _completedTCS = null;
                }
            });

            dialog.SetPositiveButton("Done", (sndr, args) =>
            {
                lock (this)
                {
                    // Done returns the converter's value, which the wheels have updated through
                    // Selected.
                    _completedTCS.SetResult(_converter.GetValue());
                    _completedTCS = null;
                }
            });

            var alertDialog = dialog.Show();

            // Sizes the shown dialog's window to 380 by 380 dip.
            alertDialog.Window.SetLayout(380.ToDIP(AppServices.TopLevelActivity.Resources), 380.ToDIP(AppServices.TopLevelActivity.Resources));
            return _completedTCS.Task;
        }

        private void SubViewConverter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any converter property change refreshes the title line with the current selection.
            _pickerView.ShowNewValue(_item.SubViewConverter.CurrentSelectionTitle);
        }

        private void SubViewConverter_UnitsChanged(object sender, System.EventArgs e)
        {
            // A units change rebuilds the wheels, so their rows and labels are read again from the
            // converter.
            _pickerView.UnitsChanged();
        }
    }
}
