/*
 * Lets shared code await an activity result instead of handling a callback. StartActivityForResult
 * assigns a request code and stores a PendingResult under it. It then launches the intent from the
 * activity given to SetContext and returns the pending task. The hosting activity must forward its
 * results to OnActivityResult. That method removes the matching entry and completes its task.
 * SetContext must be called before launching anything.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using AndroidX.Activity;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace RenvaRex.Droid.Utilities;

public static class PlatformActivtyLauncher
{
    static readonly ConcurrentDictionary<int, PendingResult> _pendingTasks = new ConcurrentDictionary<int, PendingResult>();

    static ComponentActivity _componentActivity;

    /// <summary>
    /// The counter is shared by every launch and is advanced before use, so the first code handed
    /// out is 10001.
    /// </summary>
    static int _requestCode = 10000;

    internal static int NextRequestCode()
    {
        _requestCode++;

        // From 10998 the counter goes to 10999, which is reset, so 10000 is returned. After that
        // codes cycle within 10000 to 10998.
        if (_requestCode >= 10999)
            _requestCode = 10000;

        return _requestCode;
    }

    internal static void SetContext(ComponentActivity componentActivity)
    {
        _componentActivity = componentActivity;
    }

    /// <summary>
    /// Results with an unknown request code are ignored. TryRemove makes each pending entry
    /// complete at most once.
    /// </summary>
    static internal void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        if (_pendingTasks.TryRemove(requestCode, out var pending))
            pending.OnActivityResult(resultCode, data);
    }

    public static Task<(Result resultCode, Intent data)> StartActivityForResult(Intent intent)
    {
        var requestCode = NextRequestCode();
        var pending = new PendingResult(requestCode);

        // The indexer replaces any older entry stored under the same code.
        _pendingTasks[requestCode] = pending;

        _componentActivity.StartActivityForResult(intent, requestCode);

        return pending.Task;
    }

    class PendingResult
    {
        /// <summary>
        /// Asynchronous continuations keep awaiting code from running inline inside the activity's
        /// result callback.
        /// </summary>
        TaskCompletionSource<(Result resultCode, Intent data)> _tcs = new TaskCompletionSource<(Result resultCode, Intent data)>(TaskCreationOptions.RunContinuationsAsynchronously);

        public PendingResult(int requestCode)
        {
            RequestCode = requestCode;
        }

        public int RequestCode { get; }

        public Task<(Result resultCode, Intent data)> Task => _tcs.Task;

        public void OnActivityResult(Result resultCode, Intent data)
            => _tcs.TrySetResult((resultCode, data));
    }
}
