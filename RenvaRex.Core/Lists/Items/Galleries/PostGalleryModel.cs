namespace RenvaRex.Core.Lists.Items.Galleries
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Galleries;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// A post of an entity's gallery, handed to the gallery list builder, which groups such posts
    /// into sections. Date is in epoch seconds; fields a post type lacks stay null.
    /// </summary>
    public class PostGalleryModel : ISortableModel
    {
        public string Id { get; set; }

        public EntityType Type { get; set; }

        public string Name { get; set; }

        public Media Photo { get; set; }

        public long? Date { get; set; }

        public string LocationName { get; set; }
    }
}
