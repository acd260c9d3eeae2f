using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Controls.RichEditor
{
    /// <summary>
    /// Keeps the mentions of one text and moves them as the text before them changes.
    /// </summary>
    public class MentionStorage : IMentionStorage
    {
        private readonly List<RichTextMention> _mentions = new List<RichTextMention>();

        /// <summary>
        /// The mentions in text order.
        /// </summary>
        public IEnumerable<RichTextMention> Mentions => _mentions.OrderBy(m => m.StartIndex).ToList();

        public void AddMention(RichTextMention richTextMention)
        {
            _mentions.Add(richTextMention);
        }

        public void DeleteMention(RichTextMention richTextMention)
        {
            _mentions.Remove(richTextMention);
        }

        /// <summary>
        /// The mention replaces "@" and the query at its start index, so the mentions after it move
        /// by the difference in length.
        /// </summary>
        public void InsertMention(RichTextMention richTextMention, string query)
        {
            UpdateMentions(richTextMention.StartIndex, richTextMention.Length - ((query?.Length ?? 0) + 1));
            _mentions.Add(richTextMention);
        }

        /// <summary>
        /// Moves every mention that starts at or after the index by the offset.
        /// </summary>
        public void UpdateMentions(int after, int offset)
        {
            foreach (var mention in _mentions.Where(m => m.StartIndex >= after))
            {
                mention.StartIndex += offset;
                mention.EndIndex += offset;
            }
        }

        public bool IsMentionAtIndex(int index) => GetMentionAtIndex(index) != null;

        public RichTextMention GetMentionAtIndex(int index) =>
            _mentions.FirstOrDefault(m => index >= m.StartIndex && index <= m.EndIndex);

        public void Clear()
        {
            _mentions.Clear();
        }
    }
}
