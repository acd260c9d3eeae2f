/*
 * Identified entity with a like flag and a like count.
 */
namespace RenvaRex.Core.Models {
    public interface ILikeableEntity : IId
    {
        public bool LikeFlag { get; set; }

        public int LikesCount { get; set; }
    }
}
