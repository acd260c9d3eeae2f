/*
 * Converts text to title case behind an interface.
 */
namespace RenvaRex.Core.Services;

public interface ITextFormatter
{
    string ToTitleCase(string text);
}
