using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.AccountVerification.Utils
{
    /// <summary>
    /// Published when the user's email or phone number changed or was confirmed.
    /// </summary>
    public class VerificationMessage : MvxMessage
    {
        public VerificationMessage(object sender, VerificationType type, string value, bool isConfirmed)
            : base(sender)
        {
            Type = type;
            Value = value;
            IsConfirmed = isConfirmed;
        }

        public VerificationType Type { get; }

        /// <summary>
        /// The email address or phone number.
        /// </summary>
        public string Value { get; }

        public bool IsConfirmed { get; }
    }
}
