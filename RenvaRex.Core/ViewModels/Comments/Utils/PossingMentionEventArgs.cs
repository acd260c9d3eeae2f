namespace RenvaRex.Core.ViewModels.Comments.Utils;

/// <summary>
/// Raised when text that looked like the start of a mention is no longer treated as one.
/// </summary>
public class PossingMentionEventArgs : EventArgs
{
}
