// Stand-in for Mono.Android (no Android workload here): Android.App.AlarmManager. An alarm sends its pending intent once the wall-clock time (milliseconds since 1970, UTC) has come, on a pool thread, unless it was cancelled; it lasts only while the program runs.
using Android.Content;

namespace Android.App;

public class AlarmManager : Java.Lang.Object
{
    readonly Dictionary<PendingIntent, CancellationTokenSource> _alarms = new();

    internal AlarmManager()
    {
    }

    public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
    {
        Cancel(operation);
        var cancellation = new CancellationTokenSource();
        lock (_alarms)
            _alarms[operation] = cancellation;
        var delay = TimeSpan.FromMilliseconds(Math.Max(0, triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
        Task.Delay(delay, cancellation.Token).ContinueWith(t =>
        {
            lock (_alarms)
                _alarms.Remove(operation);
            operation.Send();
        }, cancellation.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
    }

    public void Cancel(PendingIntent operation)
    {
        CancellationTokenSource cancellation;
        lock (_alarms)
        {
            if (!_alarms.Remove(operation, out cancellation))
                return;
        }
        cancellation.Cancel();
    }
}
