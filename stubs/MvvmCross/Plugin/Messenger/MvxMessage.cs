// Stand-in for MvvmCross (not served by NuGet here): the base of messenger messages.
namespace MvvmCross.Plugin.Messenger;

public abstract class MvxMessage
{
    protected MvxMessage(object sender)
    {
        Sender = sender ?? throw new ArgumentNullException(nameof(sender));
    }

    public object Sender { get; private set; }
}
