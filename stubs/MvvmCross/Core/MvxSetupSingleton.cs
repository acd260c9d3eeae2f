// Stand-in for MvvmCross (not served by NuGet here): runs the registered setup once per process.
using MvvmCross.Base;

namespace MvvmCross.Core;

/// <summary>
/// EnsureInitialized creates the setup (MvxSetup.Instance, unless CreateSetup is overridden) and
/// runs InitializePrimary and InitializeSecondary once; later calls, and calls made while the
/// setup runs, return at once.
/// </summary>
public class MvxSetupSingleton : MvxSingleton<MvxSetupSingleton>
{
    private readonly object _lockObject = new object();
    private bool _initializing;

    protected MvxSetupSingleton()
    {
    }

    protected MvxSetup Setup { get; set; }

    /// <summary>
    /// The existing singleton, or a new TMvxSetupSingleton (which becomes Instance).
    /// </summary>
    protected static TMvxSetupSingleton GetOrCreateSetup<TMvxSetupSingleton>() where TMvxSetupSingleton : MvxSetupSingleton, new()
    {
        lock (typeof(MvxSetupSingleton))
        {
            return Instance as TMvxSetupSingleton ?? new TMvxSetupSingleton();
        }
    }

    public virtual void EnsureInitialized()
    {
        lock (_lockObject)
        {
            if (_initializing || Setup?.IsInitialized == true)
            {
                return;
            }

            _initializing = true;
            try
            {
                if (Setup == null)
                {
                    CreateSetup();
                }

                Setup.InitializePrimary();
                Setup.InitializeSecondary();
            }
            finally
            {
                _initializing = false;
            }
        }
    }

    protected virtual void CreateSetup()
    {
        Setup = MvxSetup.Instance();
    }
}
