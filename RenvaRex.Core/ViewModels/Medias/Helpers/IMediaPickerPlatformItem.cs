/*
 * A picker list item that carries its own asynchronous, cancellable action instead of a media.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IMediaPickerPlatformItem : IListItem
{
    Func<CancellationToken, Task> ActionAsync { get; }
}
