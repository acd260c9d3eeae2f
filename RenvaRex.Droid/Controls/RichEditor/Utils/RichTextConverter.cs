using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Droid.Utilities.Extensions;
using ICharSequence = Java.Lang.ICharSequence;

namespace RenvaRex.Droid.Controls.RichEditor.Utils
{
    /// <summary>
    /// Turns texts into what a text view shows. The server writes a mention as "@{id}" in the text
    /// and sends the entities separately; the view shows the entity's name in its place.
    /// </summary>
    public class RichTextConverter
    {
        private static readonly Regex MentionRegex = new Regex(@"@\{([^}]+)\}");
        private static readonly Regex CodeRegex = new Regex("`([^`]+)`");

        /// <summary>
        /// Replaces each "@{id}" whose entity is among the mentions by the entity's name. An id with
        /// no entity stays as written.
        /// </summary>
        public (ICharSequence displayMessage, IReadOnlyList<RichTextMention> richMentions) ConvertFromServerFormat(ICharSequence text, IEnumerable<FAEntity> mentions)
        {
            var source = text?.ToString() ?? string.Empty;
            var entities = new Dictionary<string, FAEntity>();
            foreach (var entity in mentions ?? Enumerable.Empty<FAEntity>())
            {
                if (entity?.Id != null && !entities.ContainsKey(entity.Id))
                {
                    entities[entity.Id] = entity;
                }
            }

            var display = new StringBuilder();
            var richMentions = new List<RichTextMention>();
            var last = 0;
            foreach (Match match in MentionRegex.Matches(source))
            {
                if (!entities.TryGetValue(match.Groups[1].Value, out var entity) || string.IsNullOrEmpty(entity.Description))
                {
                    continue;
                }

                display.Append(source, last, match.Index - last);
                var start = display.Length;
                display.Append(entity.Description);
                richMentions.Add(new RichTextMention(entity, start, display.Length - 1));
                last = match.Index + match.Length;
            }
            display.Append(source, last, source.Length - last);

            return (new SpannableString(display.ToString()), richMentions);
        }

        /// <summary>
        /// The reverse of ConvertFromServerFormat: each mention's name becomes "@{id}" again.
        /// </summary>
        public string ConvertToServerFormat(string displayText, IEnumerable<RichTextMention> mentions)
        {
            var text = new StringBuilder(displayText ?? string.Empty);
            foreach (var mention in (mentions ?? Enumerable.Empty<RichTextMention>()).OrderByDescending(m => m.StartIndex))
            {
                if (mention.StartIndex < 0 || mention.EndIndex >= text.Length)
                {
                    continue;
                }

                text.Remove(mention.StartIndex, mention.Length);
                text.Insert(mention.StartIndex, "@{" + mention.Mention.Id + "}");
            }

            return text.ToString();
        }

        /// <summary>
        /// Builds the shown text of an attributed text: each text run goes through convertText when
        /// given, badges and resource images become inline images, and with useCodeBlock a run
        /// between backticks is shown in a monospace face without the backticks.
        /// </summary>
        public static ICharSequence Parse(AttributedText text, bool useCodeBlock = false, Context context = null, Func<string, ICharSequence> convertText = null)
        {
            var result = new SpannableStringBuilder();
            if (text == null)
            {
                return result;
            }

            context ??= Android.App.Application.Context;
            foreach (var part in text.Parts)
            {
                switch (part)
                {
                    case string run:
                        var shown = useCodeBlock ? ApplyCodeBlocks(run) : new SpannableString(run);
                        result.Append(convertText != null ? convertText(shown.ToString()) : shown);
                        break;
                    case TextImagesEnum badge:
                        AppendImage(result, context, ("badge_" + badge.ToString().ToLowerInvariant()).ToDrawableId(), null);
                        break;
                    case MediaResourceText media:
                        AppendImage(result, context, media.Name.ToDrawableId(), media.SizeRatio);
                        break;
                }
            }

            return result;
        }

        private static ICharSequence ApplyCodeBlocks(string run)
        {
            var plain = new StringBuilder();
            var codeRanges = new List<(int start, int end)>();
            var last = 0;
            foreach (Match match in CodeRegex.Matches(run))
            {
                plain.Append(run, last, match.Index - last);
                var start = plain.Length;
                plain.Append(match.Groups[1].Value);
                codeRanges.Add((start, plain.Length));
                last = match.Index + match.Length;
            }
            plain.Append(run, last, run.Length - last);

            var spannable = new SpannableString(plain.ToString());
            foreach (var (start, end) in codeRanges)
            {
                spannable.SetSpan(new TypefaceSpan("monospace"), start, end, SpanTypes.ExclusiveExclusive);
            }

            return spannable;
        }

        /// <summary>
        /// An image the app does not hold (id 0) is left out. The size ratio scales the image's own
        /// size.
        /// </summary>
        private static void AppendImage(SpannableStringBuilder result, Context context, int drawableId, float? sizeRatio)
        {
            if (drawableId == 0)
            {
                return;
            }

            var drawable = ContextCompat.GetDrawable(context, drawableId);
            if (drawable == null)
            {
                return;
            }

            var ratio = sizeRatio ?? 1f;
            drawable.SetBounds(0, 0, (int)(Math.Max(drawable.IntrinsicWidth, 0) * ratio), (int)(Math.Max(drawable.IntrinsicHeight, 0) * ratio));
            var start = result.Length();
            result.Append(" ");
            result.SetSpan(new VerticalImageSpan(drawable), start, start + 1, SpanTypes.ExclusiveExclusive);
        }
    }
}
