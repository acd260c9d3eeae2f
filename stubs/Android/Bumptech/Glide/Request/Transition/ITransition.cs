// Stand-in for Glide (no Android workload here): Bumptech.Glide.Request.Transition.ITransition, how a resource is shown.

namespace Bumptech.Glide.Request.Transition;

public interface ITransition
{
}
