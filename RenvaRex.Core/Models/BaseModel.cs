namespace RenvaRex.Core.Models
{
    /// <summary>
    /// Common base of plain server models.
    /// </summary>
    public class BaseModel
    {
    }
}
