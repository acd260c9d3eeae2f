// Stand-in for Mono.Android (no Android workload here): Android.App.Service, an app component without a screen, on the application's context; the host that hands it work (here the Firebase messaging stand-in) makes it.
namespace Android.App;

public abstract class Service : Android.Content.ContextWrapper
{
    protected Service()
        : base(Application.Context)
    {
    }
}
