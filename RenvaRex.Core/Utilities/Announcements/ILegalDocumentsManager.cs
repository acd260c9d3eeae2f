/*
 * Set-up, a cancellable check for new legal documents that returns a bool, and a cancellable
 * acceptance of one document.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Announcements;

namespace RenvaRex.Core.Utilities.Announcements;

public interface ILegalDocumentsManager
{
	void Initialize();

	Task<bool> CheckForNewLegalDocuments(CancellationToken cancellationToken);

	Task AcceptDocument(LegalDocument legalDocument, CancellationToken cancellationToken);
}
