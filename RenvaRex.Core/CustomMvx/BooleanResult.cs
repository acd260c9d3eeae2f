namespace RenvaRex.Core.CustomMvx
{
    /// <summary>
    /// A yes/no navigation result. Navigation results must be classes, so this wraps a bool; it
    /// converts both ways, and a missing (null) result reads as false.
    /// </summary>
    public class BooleanResult
    {
        public BooleanResult(bool value)
        {
            Value = value;
        }

        public bool Value { get; }

        public static implicit operator bool(BooleanResult result) => result?.Value ?? false;

        public static implicit operator BooleanResult(bool value) => new BooleanResult(value);
    }
}
