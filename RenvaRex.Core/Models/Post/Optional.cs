namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A field of a partial update. A null Optional leaves the field unchanged; an Optional sets it
/// to Value, which may itself be null to clear it.
/// </summary>
public class Optional<T>
{
    public T Value { get; set; }
}
