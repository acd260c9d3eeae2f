/*
 * Event arguments telling handlers whether a failed resource load can be tried again.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging;

public class ResourceEventArgs : EventArgs
{
    public bool CanTryAgain { get; }

    public ResourceEventArgs(bool canTryAgain)
    {
        CanTryAgain = canTryAgain;
    }
}
