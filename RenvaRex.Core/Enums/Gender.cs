namespace RenvaRex.Core.Enums
{
    //Starts at one so that an unset value is never mistaken for a valid one
    public enum Gender
    {
        /// <summary>
        /// Starts at 1, so the default of 0 is not a valid gender.
        /// </summary>
        Male = 1,
        Female = 2
    }
}
