/*
 * Exposes a first-in, first-out queue of MvvmCross messenger messages through a getter-only
 * property.
 */
using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages;

public interface IMvxMessageQueue
{
    Queue<MvxMessage> Queue { get; }
}
