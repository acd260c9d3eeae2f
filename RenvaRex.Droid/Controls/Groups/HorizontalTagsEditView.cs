/*
 * Shows a horizontal row of tag views in front of a text field. The typed word becomes a tag when
 * the field ends in a space or comma, or when the keyboard's Done is pressed, and tapping a tag
 * removes it. _tags is the only store of tags. Every change to it rebuilds the tag views through
 * RefreshTags, and only AddTag and RemoveTag raise TagsChanged, each time with a copy of the list.
 * AddTag clears the field while _isUpdating is set, so the text change this causes does not turn
 * back into another tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace RenvaRex.Droid.Controls.Groups
{
    /// <summary>
    /// A row of tags with a field after them. A space, a comma or the keyboard's Done turns the
    /// typed word into a tag; tapping a tag removes it. Changes made by the user are raised through
    /// TagsChanged, tags set in code are not.
    /// </summary>
    public class HorizontalTagsEditView : LinearLayout
    {
        /// <summary>
        /// Rebuilt into views by RefreshTags after each change; the order of this list is the order
        /// shown.
        /// </summary>
        private readonly List<string> _tags = new List<string>();
        private LinearLayout _tagsContainer;
        private EditText _input;
        /// <summary>
        /// Set only while AddTag clears the field, so Input_TextChanged ignores the change it
        /// causes.
        /// </summary>
        private bool _isUpdating;

        public event EventHandler<TagsChangedEventArgs> TagsChanged;

        public IEnumerable<string> Tags
        {
            // Hands out a copy, so callers cannot change _tags without going through the setter.
            get => _tags.ToList();
            set
            {
                _tags.Clear();
                // A null value gives an empty row and blank entries are dropped. Duplicates are
                // kept here; only AddTag checks for them.
                _tags.AddRange((value ?? Enumerable.Empty<string>()).Where(t => !string.IsNullOrWhiteSpace(t)));
                RefreshTags();
            }
        }

        public HorizontalTagsEditView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public HorizontalTagsEditView(Context context) : this(context, null)
        {
        }

        public HorizontalTagsEditView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Horizontal;
            LayoutInflater.From(context).Inflate(Resource.Layout.view_horizontal_tags_edit, this, true);

            _tagsContainer = FindViewById<LinearLayout>(Resource.Id.horizontalTagsEdit_tags);
            _input = FindViewById<EditText>(Resource.Id.horizontalTagsEdit_input);

            _input.TextChanged += Input_TextChanged;
            _input.EditorAction += Input_EditorAction;
        }

        private void Input_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            var text = _input.Text;
            // Acts only when the last character is a space or comma. For example, "hiking,"
            // becomes a tag while "hiki" waits for more typing.
            if (_isUpdating || text.Length == 0 || (text[^1] != ' ' && text[^1] != ','))
            {
                return;
            }

            // Strips every trailing space and comma, so "a, ," gives "a"; commas inside the word
            // remain, as in "a,b,".
            AddTag(text.TrimEnd(' ', ','));
        }

        private void Input_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                // Takes the whole field as it is; AddTag trims it and drops it if it is blank.
                AddTag(_input.Text);
            }
        }

        /// <summary>
        /// A blank word or a tag already in the row only clears the field.
        /// </summary>
        private void AddTag(string tag)
        {
            tag = tag?.Trim();
            // Clearing the field fires TextChanged; the flag makes that handler return at once.
            _isUpdating = true;
            _input.Text = string.Empty;
            _isUpdating = false;

            // The match ignores case, so "Hiking" is dropped when "hiking" is already a tag; the
            // field has been cleared either way.
            if (string.IsNullOrEmpty(tag) || _tags.Contains(tag, StringComparer.OrdinalIgnoreCase))
            {
                return;
            }

            _tags.Add(tag);
            RefreshTags();
            // Listeners get a snapshot, so later edits do not change the list they hold.
            TagsChanged?.Invoke(this, new TagsChangedEventArgs(_tags.ToList()));
        }

        private void RemoveTag(string tag)
        {
            // The click handler passes the exact stored string, so the case-sensitive Remove finds
            // it; nothing is raised if the tag is already gone.
            if (_tags.Remove(tag))
            {
                RefreshTags();
                TagsChanged?.Invoke(this, new TagsChangedEventArgs(_tags.ToList()));
            }
        }

        private void RefreshTags()
        {
            // All tag views are recreated from _tags, so the views never drift from the list.
            _tagsContainer.RemoveAllViews();
            foreach (var tag in _tags)
            {
                var tagView = new TextView(Context) { Text = tag };
                // Each foreach pass has its own tag variable, so each view removes its own tag.
                tagView.Click += (sender, e) => RemoveTag(tag);
                _tagsContainer.AddView(tagView);
            }
        }

        public class TagsChangedEventArgs : EventArgs
        {
            public List<string> Tags { get; }

            public TagsChangedEventArgs(List<string> tags)
            {
                Tags = tags;
            }
        }
    }
}
