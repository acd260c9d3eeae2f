using System.Collections.Generic;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.RichEditor
{
    public class RichText
    {
        /// <summary>
        /// Plain text with mentions held separately.
        /// </summary>
        public string Text { get; set; }
        public IReadOnlyList<FAEntity> Mentions { get; set; }
    }
}
