namespace RenvaRex.Core.Models.Common
{
    /// <summary>
    /// An id with its display text. ToString gives the description, so list values show as text.
    /// </summary>
    public class IdDescription<T>
    {
        public T Id { get; set; }

        public string Description { get; set; }

        public override string ToString() => Description;
    }

    /// <summary>
    /// The int-keyed form used for tackle gear categories.
    /// </summary>
    public class IdDescription : IdDescription<int>
    {
    }
}
