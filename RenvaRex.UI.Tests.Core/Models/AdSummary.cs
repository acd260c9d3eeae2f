/*
 * Declares an empty model class with no members in this namespace.
 */
namespace RenvaRex.UI.Tests.Core.Models;

public class AdSummary
{
}
