namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Marks an entity whose impressions are tracked when it becomes visible.
    /// </summary>
    public interface IImpressionTrackableEntity
    {
    }
}
