/*
 * Receives a code string, a timeout, or an error message.
 */
namespace RenvaRex.Droid.Utilities.Telephony
{
    public interface ISmsBroadcastReceiverListener
    {
        void Received(string code);

        void Timeout();

        void Error(string error);
    }
}
