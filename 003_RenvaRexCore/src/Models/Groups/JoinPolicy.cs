namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// Values start at 1, so a default-initialized field holds 0, which matches no member.
/// </summary>
public enum JoinPolicy
{
    Open = 1,
    Closed = 2,
    Auto = 3
}
