namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// One entry of the impressions debugger's diagnostic log.
    /// </summary>
    public class ImpressionsDiagnosticLog
    {
    }
}
