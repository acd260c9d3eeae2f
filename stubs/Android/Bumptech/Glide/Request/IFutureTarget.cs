// Stand-in for Glide (no Android workload here): Bumptech.Glide.Request.IFutureTarget, a load that can be waited on.

namespace Bumptech.Glide.Request;

public interface IFutureTarget
{
}
