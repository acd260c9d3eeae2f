/*
 * Contract that checks for new legal documents and accepts one identified by a type and version
 * pair, reporting the outcome as a bool.
 */
using RenvaRex.Core.Models.Announcements;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Announcements;

public interface ILegalDocumentsService
{
        Task<IEnumerable<LegalDocument>> CheckForNewLegalDocuments(CancellationToken cancellationToken);

        Task<bool> AcceptDocument(string type, string version, CancellationToken cancellationToken);
}
