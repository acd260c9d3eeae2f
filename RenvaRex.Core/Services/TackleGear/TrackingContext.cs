using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services.TackleGear;

/// <summary>
/// Where a buy-now action comes from, for tracking. Each With method returns a changed copy, so a
/// context can be shared and extended safely.
/// </summary>
public class TrackingContext
{
    public string Screen { get; private set; }
    public string Section { get; private set; }
    public string ResponseId { get; private set; }
    public EntityType? EntityType { get; private set; }
    public string EntityId { get; private set; }
    public string ProductId { get; private set; }

    /// <summary>
    /// A copy of parent, or an empty context when parent is null.
    /// </summary>
    public static TrackingContext From(TrackingContext parent)
        => parent?.Copy() ?? new TrackingContext();

    public TrackingContext WithScreen(string screen)
    {
        var copy = Copy();
        copy.Screen = screen;
        return copy;
    }

    public TrackingContext WithSection(string section)
    {
        var copy = Copy();
        copy.Section = section;
        return copy;
    }

    public TrackingContext WithEntity(string responseId, EntityType entityType, string entityId)
    {
        var copy = Copy();
        copy.ResponseId = responseId;
        copy.EntityType = entityType;
        copy.EntityId = entityId;
        return copy;
    }

    public TrackingContext WithProductId(string productId)
    {
        var copy = Copy();
        copy.ProductId = productId;
        return copy;
    }

    private TrackingContext Copy() => (TrackingContext)MemberwiseClone();
}
