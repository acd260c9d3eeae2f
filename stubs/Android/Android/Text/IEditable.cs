// Stand-in for Mono.Android (no Android workload here): Android.Text.IEditable, text that can be changed.

namespace Android.Text;

public interface IEditable : ISpannable
{
}
