using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages;

/// <summary>
/// Messages held for a screen that is not listening yet; registered once so every screen shares
/// the one queue.
/// </summary>
public class MvxMessageQueue : IMvxMessageQueue
{
    public Queue<MvxMessage> Queue { get; } = new Queue<MvxMessage>();
}
