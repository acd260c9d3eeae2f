namespace RenvaRex.Core.Services;

public static class Constants
{
    /// <summary>
    /// Base addresses of the web API, each ending in a slash. They are settings: the app start
    /// (or a test) assigns the addresses of the servers to talk to.
    /// </summary>
    public static class Endpoints
    {
        public static string General { get; set; } = "https://general.service.example/";
        public static string Feed { get; set; } = "https://feed.service.example/";
        public static string SearchApi { get; set; } = "https://search.service.example/api/";
    }
}
