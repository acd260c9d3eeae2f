/*
 * Records diagnostics: sets a user id and custom key-value pairs, and logs plain messages, titled
 * errors and exceptions.
 */
using System;

namespace RenvaRex.Core.Utilities.Infraestructure
{
    public interface IPlatformDiagnosticLogger
    {
        void SetUserId(string userId);
        void SetCustomValue(string key, string value);

        void Log(string message);
        void Error(string title, string message);
        void Exception(Exception exception);
    }
}
