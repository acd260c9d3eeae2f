/*
 * Turns a list of key-value pairs, in which keys may repeat, into one form-url-encoded body
 * string.
 */
namespace RenvaRex.Core.Services.Util;

public interface IFormUrlEncodedBodyBuilder
{
    string Build(IList<KeyValuePair<string, string>> keyValues);
}
