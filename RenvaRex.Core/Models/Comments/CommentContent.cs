namespace RenvaRex.Core.Models.Comments
{
    using System.Collections.Generic;
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Models.RichEditor;
    using RenvaRex.Core.Models.Text;

    /// <summary>
    /// What a user writes in a comment: the text with its mentions and any attached media.
    /// </summary>
    public class CommentContent
    {
        public RichText RichText { get; set; }

        public List<Media> Media { get; set; }
    }
}
