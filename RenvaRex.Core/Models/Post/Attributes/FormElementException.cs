namespace RenvaRex.Core.Models.Post.Attributes;

/// <summary>
/// A stored form value that the current form cannot show, such as an option id this version does
/// not know.
/// </summary>
public class FormElementException : Exception
{
    public FormElementException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
