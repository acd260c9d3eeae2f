// Stand-in for Mono.Android (no Android workload here): Android.App.PendingIntent. A broadcast one, sent, runs the OnReceive of the receiver its intent names (a new instance, as Android makes one per broadcast), on the calling thread.
using Android.Content;

namespace Android.App;

public sealed class PendingIntent : Java.Lang.Object
{
    readonly Context _context;

    PendingIntent(Context context, int requestCode, Intent intent)
    {
        _context = context;
        RequestCode = requestCode;
        Intent = intent;
    }

    public int RequestCode { get; }

    /// <summary>The intent this pending intent sends.</summary>
    public Intent Intent { get; }

    public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(context, requestCode, intent);

    /// <summary>As in Android, pending intents for the same request code and the same intent (action and component) are equal, so one made again cancels an alarm set with the first.</summary>
    public override bool Equals(object obj)
        => obj is PendingIntent other && other.RequestCode == RequestCode
           && other.Intent.Action == Intent.Action && other.Intent.Component?.Type == Intent.Component?.Type;

    public override int GetHashCode() => HashCode.Combine(RequestCode, Intent.Action, Intent.Component?.Type);

    public void Send()
    {
        var receiverType = Intent.Component?.Type;
        if (receiverType == null || !typeof(BroadcastReceiver).IsAssignableFrom(receiverType))
            return;
        ((BroadcastReceiver)Activator.CreateInstance(receiverType)).OnReceive(_context, Intent);
    }
}
