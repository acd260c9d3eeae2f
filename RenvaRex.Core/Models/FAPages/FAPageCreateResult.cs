/*
 * Reports whether a create operation succeeded and the local URI it produced.
 */
namespace RenvaRex.Core.Models.FAPages
{
    public class FAPageCreateResult
    {
        public bool WasCreated { get; set; }
        public string LocalUri { get; set; }
    }
}
