// Stand-in for MvvmCross (not served by NuGet here): the framework exception.
namespace MvvmCross.Exceptions;

public class MvxException : Exception
{
    public MvxException(string message)
        : base(message)
    {
    }

    public MvxException(string messageFormat, params object[] messageFormatArguments)
        : base(string.Format(messageFormat, messageFormatArguments))
    {
    }

    public MvxException(Exception innerException, string messageFormat, params object[] formatArguments)
        : base(string.Format(messageFormat, formatArguments), innerException)
    {
    }
}
