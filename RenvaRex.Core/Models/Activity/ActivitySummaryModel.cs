namespace RenvaRex.Core.Models.Activity
{
    using System.Collections.Generic;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// One entry of the activity list as the server sends it. Kind-specific values arrive as strings
    /// in Metadata and are read into the typed subclasses by the activity factory.
    /// </summary>
    public class ActivitySummaryModel
    {
        public string Id { get; set; }
        public long CreationDate { get; set; }
        public ActivityTypes ActivityType { get; set; }
        public bool IsNew { get; set; }
        public bool IsRead { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Media Media1 { get; set; }
        public Media Media2 { get; set; }
        public IDictionary<string, string> Metadata { get; set; }
        public string ResponseId { get; set; }
    }
}
