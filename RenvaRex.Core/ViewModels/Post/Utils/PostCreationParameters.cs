namespace RenvaRex.Core.ViewModels.Post.Utils;

/// <summary>
/// Navigation parameter of the post creation steps. In picker mode a step edits one value of an
/// existing post and closes with a result instead of going on to the next step.
/// </summary>
public class PostCreationParameters
{
    public bool PickerMode { get; set; }
}
