// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Shader.

namespace Android.Graphics;

public partial class Shader : Java.Lang.Object
{
    public void SetLocalMatrix(Matrix localM)
    {
    }
}
