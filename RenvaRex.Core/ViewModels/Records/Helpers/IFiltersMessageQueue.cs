/*
 * Exposes a first-in, first-out queue of record filter queries through a get-only property.
 */
using RenvaRex.Core.Services.Records;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.Records.Helpers;

public interface IFiltersMessageQueue
{
    Queue<RecordFilterQuery> Queue { get; }
}
