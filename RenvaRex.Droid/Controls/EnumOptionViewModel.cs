/*
 * Shows the option picker in a modal alert dialog over the current top activity and hands the
 * user's choice back as a task. Each ShowPickerAsync call creates a new completion source and
 * picker view and then shows the dialog. The dialog cannot be dismissed by touching outside it, so
 * only Cancel or Done completes the task: Cancel yields null and Done yields the picker's
 * SelectedOption.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Text;
using Android.Views;
using RenvaRex.Core.Models.UI;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace RenvaRex.Droid.Controls
{
    public class EnumOptionViewModel
    {
        private EnumOptionPickerView _pickerView;
        private readonly List<SubViewItemOption> _options;
        private TaskCompletionSource<SubViewItemOption> _completedTCS;
        private int? _defaultSelection;
        private string _title;
        private IMvxAndroidCurrentTopActivity _currentTopActivity;

        public EnumOptionViewModel(List<SubViewItemOption> options, int? defaultSelection, string title)
        {
            _defaultSelection = defaultSelection;
            _options = options;
            _title = title;
            _currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
        }

        /// <summary>
        /// Returns right after showing the dialog; the task completes later, when a button is
        /// pressed.
        /// </summary>
        public Task<SubViewItemOption> ShowPickerAsync()
        {
            _completedTCS = new TaskCompletionSource<SubViewItemOption>();

            _pickerView = new EnumOptionPickerView(_currentTopActivity.Activity, _options, _defaultSelection);

            AlertDialog.Builder dialog = new AlertDialog.Builder(_currentTopActivity.Activity);

            // The title is colour-wrapped markup that ToSpanned converts into a styled title.
            var titleFormatted = $"<font color='#07819e'>{_title}</font>".ToSpanned();

            dialog.SetTitle(titleFormatted);
            dialog.SetCancelable(false);

            dialog.SetView(_pickerView);

            dialog.SetNegativeButton("Cancel", (sndr, args) =>
            {
                lock (this)
                {
                    // Cancelling completes the task with null, so callers must treat null as no
                    // choice.
                    _completedTCS.SetResult(null);
                    // Clearing the field after completion means a later press cannot complete the
                    // same task a second time.
                    _completedTCS = null;
                }
            });

            dialog.SetPositiveButton("Done", (sndr, args) =>
            {
                lock (this)
                {
                    // Completes the task with whatever option the picker last recorded, which may
                    // be the default if the user never scrolled.
                    _completedTCS.SetResult(_pickerView.SelectedOption);
                    _completedTCS = null;
                }
            });

            dialog.Show();

            return _completedTCS.Task;
        }
    }
}
