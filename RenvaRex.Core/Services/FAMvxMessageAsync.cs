using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Services;

/// <summary>
/// Base for messages that are delivered asynchronously through IFAMvxMessenger.PublishAsync.
/// </summary>
public abstract class FAMvxMessageAsync : MvxMessage
{
    protected FAMvxMessageAsync(object sender) : base(sender)
    {
    }
}
