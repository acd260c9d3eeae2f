using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    /// <summary>
    /// One screen of a deep link: the view to open, the entity it shows, extra parameters such
    /// as a tab, and the next screen of the chain.
    /// </summary>
    public class DeepLinkingHint
    {
        public DeepLinkingView View { get; set; }

        public DeepLinkingEntity Entity { get; set; }

        public IDictionary<string, string> ViewParameters { get; set; }

        /// <summary>
        /// Opened after this one; null ends the chain.
        /// </summary>
        public DeepLinkingHint NextView { get; set; }
    }
}
