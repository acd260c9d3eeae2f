// Stand-in for MvvmCross (not served by NuGet here): the framework log contract.
namespace MvvmCross.Logging;

public interface IMvxLog
{
    void Trace(string message);

    void Warn(string message);

    void Error(Exception exception, string message);
}
