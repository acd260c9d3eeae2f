using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    /// <summary>
    /// The entity a deep link points to, with the entity it belongs to (a comment's post, a
    /// reply's comment), if any.
    /// </summary>
    public class DeepLinkingEntity
    {
        public string Id { get; set; }

        public EntityType EntityType { get; set; }

        public DeepLinkingEntity ParentEntity { get; set; }
    }
}
