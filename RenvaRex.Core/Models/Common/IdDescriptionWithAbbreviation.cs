namespace RenvaRex.Core.Models.Common
{
    /// <summary>
    /// An id and description with a short form, such as a country or state code.
    /// </summary>
    public class IdDescriptionWithAbbreviation<T> : IdDescription<T>
    {
        public string Abbreviation { get; set; }
    }
}
