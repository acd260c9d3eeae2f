/*
 * Flood stages ordered from None at 0 up to Record at 7.
 */
namespace RenvaRex.Core.Models.Forecast
{
    public enum FloodStage
    {
        None = 0, 

        Action = 1, 

        Low = 2,

        Bankfull = 3, 

        Flood = 4, 

        Moderate = 5, 

        Major = 6, 

        Record = 7
    }
}
