using MvvmCross;
using RenvaRex.Core.Services;

namespace RenvaRex.Core
{
    /// <summary>
    /// Logging for code that has no ILog injected. Entries are kept in InMemoryLog and go to the
    /// ILog registered in the IoC container; before one is registered they are written to the
    /// console.
    /// </summary>
    public class RenvaRexLogger
    {
        public static RenvaRexLogger Instance { get; } = new RenvaRexLogger();

        private RenvaRexLogger()
        {
        }

        /// <summary>
        /// Properties describe the context of the failure; the registered ILog gets only the
        /// exception, the console also gets the properties.
        /// </summary>
        public void Exception(Exception exception, IDictionary<string, string> properties = null)
        {
            InMemoryLog.Add($"[EXCEPTION] {exception}");
            if (TryGetLog(out var log))
            {
                log.Exception(exception);
                return;
            }

            var context = properties?.Any() == true
                ? " {" + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}")) + "}"
                : string.Empty;
            Console.Error.WriteLine($"[EXCEPTION] {exception}{context}");
        }

        public void Error(string message)
        {
            InMemoryLog.Add($"[ERROR] {message}");
            if (TryGetLog(out var log))
                log.Error(message);
            else
                Console.Error.WriteLine($"[ERROR] {message}");
        }

        public void Trace(string message)
        {
            InMemoryLog.Add($"[TRACE] {message}");
            if (TryGetLog(out var log))
                log.Trace(message);
            else
                Console.WriteLine($"[TRACE] {message}");
        }

        private static bool TryGetLog(out ILog log)
        {
            log = null;
            return Mvx.IoCProvider?.TryResolve(out log) == true && log != null;
        }
    }
}
