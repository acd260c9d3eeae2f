/*
 * Title-cases text with the UI culture captured when the formatter is created; later culture
 * changes are not picked up.
 */
using System.Globalization;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    public class TextFormatter : ITextFormatter
	{
        private readonly CultureInfo _culture;

        public string ToTitleCase(string text)
        {
            return _culture.TextInfo.ToTitleCase(text);
        }
        
		public TextFormatter()
		{
			_culture = System.Globalization.CultureInfo.CurrentUICulture;
		}
	}
}
