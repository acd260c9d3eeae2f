namespace RenvaRex.Core.Models.ReportIssue
{
    /// <summary>
    /// Body of a report about a post, group, page or angler: the reason as its numeric type and the
    /// user's text.
    /// </summary>
    public class ReportIssuePayload
    {
        public int ReportType { get; set; }

        public string Text { get; set; }
    }
}
