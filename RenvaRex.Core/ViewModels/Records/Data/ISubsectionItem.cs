/*
 * Lets a list item report, read-only, whether it is a subsection.
 */
namespace RenvaRex.Core.ViewModels.Records.Data;

public interface ISubsectionItem
{
    bool IsSubsection { get; }
}
