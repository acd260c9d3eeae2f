namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Base of the platform's conversion reporting.
    /// </summary>
    public abstract class AdWordsServiceBase : IAdWordsService
    {
        public abstract void Initialize();

        public abstract void ReportWithConversionID(string label, string value, bool isRepeatable);
    }
}
