// Stand-in for Google Play services Tasks (no Android workload here): Android.Gms.Tasks.IOnCompleteListener.

namespace Android.Gms.Tasks;

public interface IOnCompleteListener
{
    void OnComplete(Task task);
}
