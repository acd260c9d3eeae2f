// Stand-in for Mono.Android (no Android workload here): Android.Content.Res.TypedArray; no attribute values are loaded here, so every getter gives its default.
using Android.Graphics.Drawables;

namespace Android.Content.Res;

public class TypedArray : Java.Lang.Object
{
    internal TypedArray()
    {
    }

    public bool HasValue(int index) => false;

    public bool GetBoolean(int index, bool defValue) => defValue;

    public Android.Graphics.Color GetColor(int index, int defValue) => new(defValue);

    public float GetDimension(int index, float defValue) => defValue;

    public float GetFloat(int index, float defValue) => defValue;

    public int GetInt(int index, int defValue) => defValue;

    public Drawable GetDrawable(int index) => null;

    public void Recycle()
    {
    }
}
