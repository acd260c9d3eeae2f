/*
 * Supplies layout values for a generic post: fixed font and description-height bounds, a font size
 * chosen from text length, and a rich title from the injected builder.
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Utilities.Posts;

namespace RenvaRex.Core.ViewModels.Post.Utils
{
    public class GenericPostHelper : IGenericPostHelper
    {
        private readonly IPostItemBuilder _postItemBuilder;

        public int MinFontSize => 16;

        public int MinDescriptionHeight => 90;

        public int MaxDescriptionHeight => 270;

        public GenericPostHelper(IPostItemBuilder postItemBuilder)
        {
            _postItemBuilder = postItemBuilder;
        }

        /// <summary>
        /// For example, 30 characters give 24, 100 give 20 and 300 give MinFontSize 16. Zero or
        /// negative counts miss the first arm and get 20.
        /// </summary>
        public int GetFontSizeFromCharCount(int charCount)
        {
            return charCount switch
            {
                < 60 and > 0 => 24,
                < 240 => 20,
                _ => MinFontSize
            };
        }

        public RichText BuildTitle(PostBase post)
        {
            return _postItemBuilder.BuildRichTitle(post, true, true);
        }
    }
}
