using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public interface IFileImportService
    {
        /// <summary>
        ///     Use only to HANDLE files imported from other apps sent via vnd.android.cursor.dir/lmt.
        ///     For others, please see MediaPicker.
        /// </summary>
        Task<List<string>> ConsumeGpxFilesAsync(CancellationToken token);
    }
}
