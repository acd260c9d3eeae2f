namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Catch statistics for one fishing technique.
    /// </summary>
    public class TechniqueCatchStatsModel : CatchStatsModel
    {
    }
}
