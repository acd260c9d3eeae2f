/*
 * Stores rich-text mentions by text index. It can insert a mention with its query, delete one,
 * update mentions from a position by an offset, look one up at an index, and clear all of them.
 */
namespace RenvaRex.Droid.Controls.RichEditor
{
    public interface IMentionStorage
    {
        void DeleteMention(RichTextMention richTextMention);

        void InsertMention(RichTextMention richTextMention, string query);

        void UpdateMentions(int after, int offset);

        bool IsMentionAtIndex(int index);

        RichTextMention GetMentionAtIndex(int index);

        void Clear();
    }
}
