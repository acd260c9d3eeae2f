namespace RenvaRex.Core.Lists.Items.Galleries
{
    using RenvaRex.Core.Models.Galleries;

    /// <summary>
    /// A post of an entity's gallery, handed to the gallery list builder, which groups such posts
    /// into sections.
    /// </summary>
    public class PostGalleryModel : ISortableModel
    {
    }
}
