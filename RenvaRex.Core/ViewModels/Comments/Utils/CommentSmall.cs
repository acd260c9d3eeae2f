using System.Collections.Generic;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

/// <summary>
/// The short form of a comment that comes with a post or feed item (its latest comments).
/// </summary>
public class CommentSmall
{
    public FAEntity Author { get; set; }

    public RichText Contents { get; set; }

    public List<Media> Media { get; set; }

    public long CreationDate { get; set; }
}
