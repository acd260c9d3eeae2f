namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// Post kinds a group accepts, as bit flags. None (0) and All are both treated as "everything".
/// </summary>
[Flags]
public enum AllowedPostTypes
{
    None = 0,
    Catch = 1,
    GenericPost = 2,
    Location = 4,
    Report = 8,
    PostShare = 16,
    AllPostTypes = Catch | GenericPost | Location | Report | PostShare,
    All = AllPostTypes
}
