/*
 * Exposes build configuration, version and date, plus combined build and diagnostic summaries, as
 * read-only strings.
 */
namespace RenvaRex.Core.Utilities.QaBackdoor;

public interface IAppDiagnosticInfoService
{
    string BuildConfig { get; }

    string BuildVersion { get; }

    string BuildDate { get; }

    string FullBuildInfo { get; }

    string FullDiagnosticSummary { get; }
}
