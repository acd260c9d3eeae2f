using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Items.Posts;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Galleries.Data;

/// <summary>
/// A tile of an entity's gallery: the post's photo, with its name as text when it has one.
/// </summary>
public class GalleryListItem : IPostImageListItem, IId
{
    public string Id { get; set; }

    public EntityType Type { get; set; }

    public bool StaffPicked { get; set; }

    public string? Text { get; set; }

    public Media? Photo { get; set; }
}
