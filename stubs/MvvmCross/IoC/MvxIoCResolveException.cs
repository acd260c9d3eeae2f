// Stand-in for MvvmCross (not served by NuGet here): the exception thrown when a type cannot be resolved or constructed.
using MvvmCross.Exceptions;

namespace MvvmCross.IoC;

public class MvxIoCResolveException : MvxException
{
    public MvxIoCResolveException(string messageFormat, params object[] messageFormatArguments)
        : base(messageFormat, messageFormatArguments)
    {
    }
}
