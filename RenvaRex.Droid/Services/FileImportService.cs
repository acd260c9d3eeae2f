/*
 * Exposes the Android import queue to shared code by awaiting the file texts collected from
 * incoming intents.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services;

public class FileImportService : IFileImportService
{
    public async Task<List<string>> ConsumeGpxFilesAsync(CancellationToken token)
    {
        return await ImportFilesManager.ConsumeWaypoints(token);
    }
}
