namespace RenvaRex.Core.Models.Activity
{
    /// <summary>
    /// An activity entry that shows an ad; it carries only the common activity fields.
    /// </summary>
    public class AdActivity : ActivitySummaryModel
    {
    }
}
