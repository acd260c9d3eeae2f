using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using AlertDialog = Android.App.AlertDialog;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Context menus as a list dialog on the activity on top (the application context when there
    /// is none), one item per entry in order, made on the main thread. Picking an entry closes the
    /// menu; Show runs the entry's action, ShowAsync hands the entry back. Hide closes the menu
    /// shown last.
    /// </summary>
    public class PlatformContextMenu : IContextMenu
    {
        private readonly IMvxAndroidCurrentTopActivity _topActivity;
        private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;
        private AlertDialog _dialog;

        public PlatformContextMenu(IMvxAndroidCurrentTopActivity topActivity, IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
        {
            _topActivity = topActivity;
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        private Context DialogContext => (Context)_topActivity?.Activity ?? Android.App.Application.Context;

        public void Show(MenuArgs contextMenuArgs)
        {
            var items = contextMenuArgs?.Items?.ToList() ?? new List<MenuItem>();
            _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
                ShowDialog(contextMenuArgs?.Title, items.Select(i => i.Title).ToArray(), index => items[index].Action?.Invoke(), () => { }));
        }

        public void Hide()
        {
            _mainThreadDispatcher.ExecuteOnMainThreadAsync(() => _dialog?.Dismiss());
        }

        /// <summary>
        /// Null when the menu is closed without a pick.
        /// </summary>
        public async Task<AsyncMenuItem> ShowAsync(string title, IEnumerable<AsyncMenuItem> items)
        {
            var entries = items?.ToList() ?? new List<AsyncMenuItem>();
            var picked = new TaskCompletionSource<AsyncMenuItem>(TaskCreationOptions.RunContinuationsAsynchronously);
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
                ShowDialog(title, entries.Select(i => i.Title).ToArray(), index => picked.TrySetResult(entries[index]), () => picked.TrySetResult(null)));
            return await picked.Task;
        }

        private void ShowDialog(string title, string[] titles, System.Action<int> onPick, System.Action onClosed)
        {
            _dialog?.Dismiss();
            var builder = new AlertDialog.Builder(DialogContext)
                .SetItems(titles, (sender, args) => onPick(args.Which));
            if (!string.IsNullOrEmpty(title))
            {
                builder.SetTitle(title);
            }

            var dialog = builder.Create();
            dialog.DismissEvent += (sender, args) => onClosed();
            _dialog = dialog;
            dialog.Show();
        }
    }
}
