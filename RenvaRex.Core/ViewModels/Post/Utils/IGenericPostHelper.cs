/*
 * Gives a font size for a character count, the minimum font size and the description height
 * limits, and builds a post's rich-text title.
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IGenericPostHelper
{
    int MinFontSize { get; }
    int MinDescriptionHeight { get; }
    int MaxDescriptionHeight { get; }
    int GetFontSizeFromCharCount(int charCount);
    RichText BuildTitle(PostBase post);
}
