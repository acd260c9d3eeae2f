/*
 * Declares a factory that tests a URL with ShouldHandle and builds a DeepLinkingHint from a
 * parameter dictionary or, asynchronously, from a URL.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    public interface IDeepLinkingHintFactory
    {
        bool ShouldHandle(string url);
        DeepLinkingHint Create(IDictionary<string, string> parameters);
        Task<DeepLinkingHint> Create(string url);
    }
}
