using System;
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Forecast
{
    /// <summary>
    /// Text shown in place of a forecast condition icon, keyed by condition indicator (letter case
    /// ignored). An indicator with no entry shows no text.
    /// </summary>
    public class IconedTextDictionary : Dictionary<string, string>
    {
        public IconedTextDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
