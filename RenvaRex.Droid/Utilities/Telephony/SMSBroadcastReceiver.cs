/*
 * Receives the SMS Retriever broadcast and passes its outcome to Delegate. On success it extracts
 * the first six-digit run from the message and reports it, or reports an error that quotes the
 * message when no such run exists. On timeout it reports the timeout. Other status codes and
 * intents without extras are ignored.
 */
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.Phone;
using Android.Gms.Common.Apis;
using Android.OS;

namespace RenvaRex.Droid.Utilities.Telephony
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { SmsRetriever.SmsRetrievedAction })]
    public class SMSBroadcastReceiver : BroadcastReceiver
    {
        public ISmsBroadcastReceiverListener Delegate { get; set; }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action != SmsRetriever.SmsRetrievedAction)
            {
                return;
            }

            var received = intent.Extras;
            if (received == null)
            {
                return; // end early.
            }

            var status = (Statuses)received.Get(SmsRetriever.ExtraStatus);
            switch (status.StatusCode)
            {
                case CommonStatusCodes.Success:
                    // Get message.
                    var message = (string)received.Get(SmsRetriever.ExtraSmsMessage);
                    // Takes the first six consecutive digits anywhere in the text, so "Your code
                    // is 123456" gives 123456, and a longer digit run yields only its first six.
                    var authCode = Regex.Match(message, "\\d{6}").Value;
                    if (!string.IsNullOrEmpty(authCode))
                    {
                        Delegate?.Received(authCode);
                    }
                    else
                    {
                        Delegate?.Error($"Code not found on message. Message received was: '{message}'");
                    }
                    break;
                
                case CommonStatusCodes.Timeout:
                    Delegate?.Timeout();
                    break;
            }
        }
    }
}
