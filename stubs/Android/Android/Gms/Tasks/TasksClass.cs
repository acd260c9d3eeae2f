// Stand-in for Google Play services Tasks (no Android workload here): Android.Gms.Tasks.TasksClass (com.google.android.gms.tasks.Tasks); tasks here are already finished.

namespace Android.Gms.Tasks;

public sealed class TasksClass : Java.Lang.Object
{
    public static Java.Lang.Object Await(Task task) => task.Result;
}
