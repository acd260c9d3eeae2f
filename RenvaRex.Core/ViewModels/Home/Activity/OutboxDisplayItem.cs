/*
 * One row of the pending outbox list: plain values set by ActivityPendingViewModel, plus text and
 * icon properties computed from them on each read.
 */
using System;
using System.Net.Http;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Utilities;
using System.Windows.Input;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Resources;
namespace RenvaRex.Core.ViewModels.Home.Activity

{
    public class OutboxDisplayItem
    {
        public string Title { get; set; }
        public string Action { get; set; }
        public string RecordType { get; set; }
        public string Status { get; set; }
        public string RetryStatus { get; set; }
        public DateTime EnqueueDate { get; set; }
        public int SerialNumber { get; set; }
        public int RetryCount { get; set; }
        public string BatchId {  get; set; }
        public bool FromImageOutbox {  get; set; }
        public ICommand? RemoveItemCommand { get; set; }
        private string _outboxImage;
        public string OutboxImage
        {
            // The getter ignores any assigned value; the icon depends only on FromImageOutbox.
            get => FromImageOutbox == true ? "camera" : "catches_gray_icon";
            set
            {
                _outboxImage = value;
            }
        }

        public string EnqueuedSince => EnqueueDate.Epoch().TimeSinceDateTime(DateFormat.DDMMYY);
        public string RetryMessage
        {
            get
            {
                // A count of 0 gives "Queued to send.", 10 or more gives "Failed", and anything in
                // between gives text such as "Retries 4".
                return RetryCount == 0 ? "Queued to send." : (RetryCount >= 10 ? "Failed" : $"Retries {RetryCount}");
            }
        }

    }
}
