/*
 * Declares a platform hook that loads files for an extension string and returns them as a
 * read-only list of strings.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Files;

public interface IPlatformFilePickerService
{
    Task<IReadOnlyList<string>> LoadFilesAsync(string extension, CancellationToken token);
}
