/*
 * Pairs text with the entities mentioned in it; a plain string converts implicitly into a RichText
 * whose Mentions stay null.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.Text
{
    public class RichText
    {
        public string Text { get; set; }
        public IReadOnlyList<FAEntity> Mentions { get; set; }

        /// <summary>
        /// A plain text without mentions.
        /// </summary>
        public static implicit operator RichText(string text) => new RichText { Text = text };
    }
}
