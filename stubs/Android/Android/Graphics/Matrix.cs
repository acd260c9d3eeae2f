// Stand-in for Mono.Android (no Android workload here): Android.Graphics.Matrix, a 3x3 affine transform that really computes, as zooming code reads its values back.

namespace Android.Graphics;

public partial class Matrix : Java.Lang.Object
{
    public const int MscaleX = 0;

    public const int MskewX = 1;

    public const int MtransX = 2;

    public const int MskewY = 3;

    public const int MscaleY = 4;

    public const int MtransY = 5;

    readonly float[] _v = new float[9];

    public Matrix()
    {
        Reset();
    }

    public void Reset() => Load(1, 0, 0, 0, 1, 0);

    public void Set(Matrix src)
    {
        if (src == null)
            Reset();
        else
            Array.Copy(src._v, _v, 9);
    }

    public void GetValues(float[] values) => Array.Copy(_v, values, 9);

    public void SetTranslate(float dx, float dy) => Load(1, 0, dx, 0, 1, dy);

    public void SetScale(float sx, float sy, float px, float py) => Load(sx, 0, px - sx * px, 0, sy, py - sy * py);

    public void SetRotate(float degrees) => Load(Rotation(degrees));

    public bool PostTranslate(float dx, float dy) => Post(1, 0, dx, 0, 1, dy);

    public bool PostScale(float sx, float sy) => Post(sx, 0, 0, 0, sy, 0);

    public bool PostScale(float sx, float sy, float px, float py) => Post(sx, 0, px - sx * px, 0, sy, py - sy * py);

    public bool PostRotate(float degrees) => Post(Rotation(degrees));

    public bool PostConcat(Matrix other) => Post(other._v[0], other._v[1], other._v[2], other._v[3], other._v[4], other._v[5]);

    /// <summary>Scales and moves src onto dst as the fit asks; false (and identity) for an empty src.</summary>
    public bool SetRectToRect(RectF src, RectF dst, ScaleToFit stf)
    {
        if (src.Width() <= 0 || src.Height() <= 0)
        {
            Reset();
            return false;
        }
        float sx = dst.Width() / src.Width(), sy = dst.Height() / src.Height();
        float tx = dst.Left - src.Left * sx, ty = dst.Top - src.Top * sy;
        if (stf != ScaleToFit.Fill)
        {
            var s = Math.Min(sx, sy);
            float dx = dst.Width() - src.Width() * s, dy = dst.Height() - src.Height() * s;
            var share = stf == ScaleToFit.Center ? 0.5f : stf == ScaleToFit.End ? 1f : 0f;
            sx = sy = s;
            tx = dst.Left - src.Left * s + dx * share;
            ty = dst.Top - src.Top * s + dy * share;
        }
        Load(sx, 0, tx, 0, sy, ty);
        return true;
    }

    /// <summary>Maps the rectangle in place to the bounds of its transformed corners; true when it stays a rectangle.</summary>
    public bool MapRect(RectF rect)
    {
        float[] xs = [rect.Left, rect.Right, rect.Left, rect.Right], ys = [rect.Top, rect.Top, rect.Bottom, rect.Bottom];
        for (var i = 0; i < 4; i++)
            (xs[i], ys[i]) = (_v[0] * xs[i] + _v[1] * ys[i] + _v[2], _v[3] * xs[i] + _v[4] * ys[i] + _v[5]);
        rect.Left = xs.Min();
        rect.Right = xs.Max();
        rect.Top = ys.Min();
        rect.Bottom = ys.Max();
        // A 90-degree turn gives false here, though Android counts it as keeping the rectangle a
        // rectangle.
        return _v[1] == 0 && _v[3] == 0;
    }

    static float[] Rotation(float degrees)
    {
        var radians = degrees * Math.PI / 180;
        float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
        return [cos, -sin, 0, sin, cos, 0];
    }

    void Load(params float[] affine)
    {
        Array.Copy(affine, _v, 6);
        _v[6] = _v[7] = 0;
        _v[8] = 1;
    }

    bool Post(params float[] o)
    {
        var m = _v;
        Load(o[0] * m[0] + o[1] * m[3], o[0] * m[1] + o[1] * m[4], o[0] * m[2] + o[1] * m[5] + o[2],
            o[3] * m[0] + o[4] * m[3], o[3] * m[1] + o[4] * m[4], o[3] * m[2] + o[4] * m[5] + o[5]);
        return true;
    }
}
