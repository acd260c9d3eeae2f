// Stand-in for Firebase Installations (no Android workload here): Firebase.Installations.FirebaseInstallations; there is no Firebase project, so the token is empty (null).

namespace Firebase.Installations;

public sealed class FirebaseInstallations : Java.Lang.Object
{
    public static FirebaseInstallations Instance { get; } = new FirebaseInstallations();

    FirebaseInstallations()
    {
    }

    public Android.Gms.Tasks.Task GetToken(bool forceRefresh) => new Android.Gms.Tasks.Task(new InstallationTokenResult());
}
