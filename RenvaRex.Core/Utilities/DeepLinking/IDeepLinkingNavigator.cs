using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    /// <summary>
    /// Opens the screens a deep link (push notification data or url) points to.
    /// </summary>
    public interface IDeepLinkingNavigator
    {
        /// <summary>
        /// False when the link must be ignored on the current screen.
        /// </summary>
        bool ShouldHandle(string url);

        /// <summary>
        /// skipHome opens the linked screens without going back to Home first.
        /// </summary>
        Task Navigate(IDictionary<string, string> parameters, bool skipHome = false);

        Task Navigate(string url, bool skipHome = false);
    }
}
