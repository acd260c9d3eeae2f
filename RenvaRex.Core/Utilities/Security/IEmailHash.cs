/*
 * Turns an email address into a hash string.
 */
namespace RenvaRex.Core.Utilities.Security;

public interface IEmailHash
{
    string GetHash(string email);
}
