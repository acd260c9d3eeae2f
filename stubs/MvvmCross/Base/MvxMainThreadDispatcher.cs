// Stand-in for MvvmCross (not served by NuGet here): the main-thread dispatcher base.
using MvvmCross.Logging;

namespace MvvmCross.Base;

/// <summary>
/// There is no UI thread on this machine: the calling thread counts as the main thread and
/// actions run inline. A platform host overrides IsOnMainThread and RequestMainThreadAction.
/// </summary>
public abstract class MvxMainThreadDispatcher : IMvxMainThreadDispatcher
{
    public virtual bool IsOnMainThread => true;

    public virtual bool RequestMainThreadAction(Action action, bool maskExceptions = true)
    {
        ExceptionMaskedAction(action, maskExceptions);
        return true;
    }

    /// <summary>
    /// Runs the action; with maskExceptions a failure is logged instead of thrown.
    /// </summary>
    protected static void ExceptionMaskedAction(Action action, bool maskExceptions)
    {
        try
        {
            action();
        }
        catch (Exception exception) when (maskExceptions)
        {
            MvxLog.Instance.Error(exception, "Exception masked during main thread action");
        }
    }
}
