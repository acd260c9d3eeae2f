/*
 * Exception for a translated server error; the overload taking an ApiServiceException copies its
 * error code, source URL and response headers onto the new exception.
 */
using System;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

public class ErrorCodeException : ApiServiceException
{
    public ErrorCodeException(string message) : base(message)
    {
    }

    public ErrorCodeException(string message, ApiServiceException innerException) : base(message, innerException)
    {
        ErrorCode = innerException.ErrorCode;
        FromURL = innerException.FromURL;
        ResponseHeaders = innerException.ResponseHeaders;
    }

    public ErrorCodeException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
