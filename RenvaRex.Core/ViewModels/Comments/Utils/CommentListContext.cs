using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

/// <summary>
/// State of a comment list shared with its header: the post it belongs to and the paging flags.
/// </summary>
public class CommentListContext : BaseNotifyPropertyChanged
{
    private bool _hasComments;
    private bool _hasPreviousComments;
    private bool _hasNewerComments;
    private bool _isLoadingPreviousComments;
    private bool _isLoadingNewerComments;
    private FAEntity _postAuthor;
    private RichText _postDescription;
    private string _postCreationDate;

    public bool HasComments { get => _hasComments; set => SetProperty(ref _hasComments, value); }

    public bool HasPreviousComments { get => _hasPreviousComments; set => SetProperty(ref _hasPreviousComments, value); }

    public bool HasNewerComments { get => _hasNewerComments; set => SetProperty(ref _hasNewerComments, value); }

    public bool IsLoadingPreviousComments { get => _isLoadingPreviousComments; set => SetProperty(ref _isLoadingPreviousComments, value); }

    public bool IsLoadingNewerComments { get => _isLoadingNewerComments; set => SetProperty(ref _isLoadingNewerComments, value); }

    public FAEntity PostAuthor { get => _postAuthor; set => SetProperty(ref _postAuthor, value); }

    /// <summary>
    /// The post text, with the author added to its mentions.
    /// </summary>
    public RichText PostDescription { get => _postDescription; set => SetProperty(ref _postDescription, value); }

    /// <summary>
    /// "Time since" text of the post; empty when unknown.
    /// </summary>
    public string PostCreationDate { get => _postCreationDate; set => SetProperty(ref _postCreationDate, value); }
}
