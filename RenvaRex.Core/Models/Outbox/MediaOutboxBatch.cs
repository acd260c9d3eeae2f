namespace RenvaRex.Core.Models.Outbox
{
    using System;
    using System.Collections.Generic;
    using RenvaRex.Core.Enums;

    /// <summary>
    /// The media of one submission, uploaded together for one entity.
    /// </summary>
    public class MediaOutboxBatch
    {
        public string BatchId { get; set; }

        public string Title { get; set; }

        public DateTime InsertTimeStamp { get; set; }

        public List<MediaOutboxItem> Items { get; set; } = new List<MediaOutboxItem>();

        public string EntityId { get; set; }

        public EntityType EntityType { get; set; }

        public bool ShareAutomaticallyOnFinish { get; set; }

        public bool ShouldHideProgress { get; set; }

        /// <summary>
        /// True when the batch belongs to a post rather than a profile photo, comment or the like.
        /// </summary>
        public bool IsPost { get; set; }

        public bool IsCompleted { get; set; }

        public bool IsFailed { get; set; }

        public bool IsAborted { get; set; }

        /// <summary>
        /// The item whose upload failed, when the batch failed.
        /// </summary>
        public MediaOutboxItem FirstFailed { get; set; }
    }
}
