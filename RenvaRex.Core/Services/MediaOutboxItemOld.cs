using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Outbox;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace RenvaRex.Core.Services;

/// <summary>
/// Adds the older outbox fields on top of MediaOutboxItem.
/// </summary>
public class MediaOutboxItemOld : MediaOutboxItem
{
    public string Title { get; set; }
    
    public DateTime? ProcessTimeStamp { get; set; } // Set this to the time when item is processed
    
    public DateTime InsertTimeStamp { get; set; }
    
    public EntityType EntityType { get; set; }
    
    public string EntityId { get; set; }

    public bool ShareAutomaticallyOnFinish { get; set; } // Flag to specify if the item should be shared automatically when it is processed
    
    public string IdOrPath { get; set; } // Id of the attachment that is uploaded or the localpath of the attachment

    /// <summary>
    /// Derived from ProcessTimeStamp rather than stored, so clearing the timestamp makes the item
    /// count as unprocessed again.
    /// </summary>
    public bool IsProcessed => ProcessTimeStamp is not null;
}

public class
    MediaOutboxMigrationException : Exception
{
    public MediaOutboxMigrationException()
    {
    }
}
