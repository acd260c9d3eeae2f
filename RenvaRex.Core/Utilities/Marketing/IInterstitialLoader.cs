/*
 * Disposable contract with a Start call and two read-only status flags.
 */
using System;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IInterstitialLoader : IDisposable
    {
        void Start();

        bool WasDisplayed { get; }
        bool IsReady { get; }
    }
}
