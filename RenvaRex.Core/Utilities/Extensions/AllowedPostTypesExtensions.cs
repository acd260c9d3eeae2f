using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.Utilities.Extensions
{
    public static class AllowedPostTypesExtensions
    {
        /// <summary>
        /// None is read as every type allowed, like All; otherwise every bit of the asked type must
        /// be set.
        /// </summary>
        public static bool IsAllowed(this AllowedPostTypes allowed, AllowedPostTypes postType)
        {
            return allowed == AllowedPostTypes.None || (allowed & postType) == postType;
        }
    }
}
