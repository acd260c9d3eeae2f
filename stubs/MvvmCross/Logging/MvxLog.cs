// Stand-in for MvvmCross (not served by NuGet here): the framework log; writes warnings and errors to the console's error stream.
namespace MvvmCross.Logging;

/// <summary>
/// The framework's own log. Trace is dropped; a host may replace Instance.
/// </summary>
public class MvxLog : IMvxLog
{
    public static IMvxLog Instance { get; set; } = new MvxLog();

    public void Trace(string message)
    {
    }

    public void Warn(string message)
    {
        Console.Error.WriteLine("[MvvmCross] " + message);
    }

    public void Error(Exception exception, string message)
    {
        Console.Error.WriteLine("[MvvmCross] " + message + ": " + exception);
    }
}
