/*
 * Shows a picker for a SubViewItem in a non-cancelable AlertDialog and returns a task that
 * completes with true for Done or false for Cancel. While the dialog is open, the item's converter
 * events drive the picker view: a property change shows the new selection title and a unit change
 * refreshes the units. Both buttons remove those handlers before completing the task.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Models.UI;
using RenvaRex.Droid.Services;
using RenvaRex.Droid.Utilities.Helpers;
using RenvaRex.Core.Resources;
using RenvaRex.Droid.Utilities.Extensions;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace RenvaRex.Droid.Controls
{
    public class SubViewItemPickerViewModel
    {
        /// <summary>
        /// A new source is created for each show and cleared once a button completes it.
        /// </summary>
        private TaskCompletionSource<bool> _completedTCS;
        SubViewItem _item;
        SubViewItemPickerView _pickerView;

        public SubViewItemPickerViewModel(SubViewItem item)
        {
            _item = item;
        }

        /// <summary>
        /// Creates a separate instance for each call, so concurrent dialogs do not share state.
        /// </summary>
        public static Task<bool> ShowAsync(SubViewItem item)
        {
            var dialog = new SubViewItemPickerViewModel(item);
            return dialog.ShowAsync();
        }

        public Task<bool> ShowAsync()
        {
            _completedTCS = new TaskCompletionSource<bool>();

            // The converter events are subscribed on each show and removed when the dialog
            // closes, so the picker view follows value and unit changes while it is shown.
            _item.SubViewConverter.UnitsChanged += SubViewConverter_UnitsChanged;
            _item.SubViewConverter.PropertyChanged += SubViewConverter_PropertyChanged;

            // The picker view and dialog are created on the current top-level activity.
            _pickerView = new SubViewItemPickerView(AppServices.TopLevelActivity, _item);

            var dialog = new AlertDialog.Builder(AppServices.TopLevelActivity);
            // The title falls back to "??" when the caption key cannot be resolved.
            var coloredText = $"<font color='#07819e'>{Strings.ResolveString(_item.CaptionKeyValue, "??")}</font>";
            dialog.SetTitle(coloredText.ToSpanned());
            // Turning off cancel means only the two buttons can close the dialog and complete the
            // task.
            dialog.SetCancelable(false);
            dialog.SetView(_pickerView);
            dialog.SetNegativeButton("Cancel", (sndr, args) =>
            {
                // The lock makes unsubscribing, completing and clearing the source one step, so
                // one press completes the task just once.
                lock(this)
                {
                    UnsubscribeConverterEvents();
                    _completedTCS.SetResult(false);
                    _completedTCS = null;
                }

            });
            dialog.SetPositiveButton("Done", (sndr, args) =>
            {
                lock (this)
                {
                    UnsubscribeConverterEvents();
                    _completedTCS.SetResult(true);
                    _completedTCS = null;
                }
            });
            dialog.Show();

            // The source is read here before any button can run, because its handlers clear it.
            return _completedTCS.Task;
        }

        void SubViewConverter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _pickerView.ShowNewValue(_item.SubViewConverter.CurrentSelectionTitle);
        }

        void SubViewConverter_UnitsChanged(object sender, EventArgs e)
        {
            _pickerView.UnitsChanged();
        }

        private void UnsubscribeConverterEvents()
        {
            _item.SubViewConverter.UnitsChanged -= SubViewConverter_UnitsChanged;
            _item.SubViewConverter.PropertyChanged -= SubViewConverter_PropertyChanged;
        }
    }
}
