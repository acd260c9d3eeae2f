/*
 * A disposable link between an ad and a list slot. It holds an attached object, reports whether a
 * live ad exists, and has a settable visibility. It receives preload, will-attach and did-attach
 * notices, each with a list direction.
 */
using System;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdConnector : IDisposable
    {
        object AttachedObject { get; set; }
        bool HasAliveAd { get; }
        bool IsVisible { get; set; }

        void DidAttach(AdListDirection direction);
        void WillAttach(AdListDirection direction);
        void Preload(AdListDirection direction);
    }
}
