/*
 * Holds settable runtime options: debug, ticks-for-dates and throw flags, database name and SQLite
 * path, HTTP request timeout and web proxy.
 */
namespace RenvaRex.Core.Services;

public interface IConfiguration
{
    bool IsDebugMode { get; set; }
    bool StoreDateTimeAsTicks { get; set; }
    bool ThrowExceptions { get; set; }
    string DatabaseName { get; set; }
    string SQLitePath { get; set; }
    int HttpRequestTimeout { get; set; }
    System.Net.IWebProxy Proxy { get; set; }
}
