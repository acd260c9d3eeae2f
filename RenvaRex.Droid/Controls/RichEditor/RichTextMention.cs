using RenvaRex.Core.Models.Common;

namespace RenvaRex.Droid.Controls.RichEditor
{
    /// <summary>
    /// A mention shown in edited or displayed text: the entity and the range of its display name.
    /// EndIndex is inclusive, so a name of 5 characters at 10 ends at 14.
    /// </summary>
    public class RichTextMention
    {
        public FAEntity Mention { get; }

        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public int Length => EndIndex - StartIndex + 1;

        public RichTextMention(FAEntity mention, int startIndex, int endIndex)
        {
            Mention = mention;
            StartIndex = startIndex;
            EndIndex = endIndex;
        }
    }
}
