namespace RenvaRex.Core.Models.Activity
{
    /// <summary>
    /// An activity that points to a global announcement.
    /// </summary>
    public class GlobalAnnouncementActivity : ActivitySummaryModel
    {
        public string AnnouncementId { get; set; }
    }
}
