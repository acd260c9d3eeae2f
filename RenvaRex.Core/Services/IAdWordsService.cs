/*
 * Initializes a conversion reporter, then reports conversions by label, value and repeatability.
 */
namespace RenvaRex.Core.Services
{
    public interface IAdWordsService
    {
        void Initialize();
        void ReportWithConversionID(string label, string value, bool isRepeatable);
    }
}
