/*
 * Overrides both base members with empty bodies, so initialization and conversion reports have no
 * effect on Android.
 */
using RenvaRex.Core;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    public class AdWordsService : AdWordsServiceBase
    {
        public override void Initialize()
        {
        }

        public override void ReportWithConversionID(string label, string value, bool isRepeatable)
        {
        }
    }
}
