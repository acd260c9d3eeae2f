namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// Marks a row of an FA list (data rows, headers, messages, placeholders, ads...). The list view
/// picks each row's layout from its type.
/// </summary>
public interface IFAItem
{
}
