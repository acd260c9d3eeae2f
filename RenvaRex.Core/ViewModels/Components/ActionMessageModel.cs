using MvvmCross.Commands;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// What an inline message panel shows: title, text, image, and up to two action buttons. Mode picks
/// the panel's look (message, error, no internet...).
/// </summary>
public class ActionMessageModel
{
    public string Title { get; set; }

    public string Text { get; set; }

    /// <summary>
    /// The image bundle name, or null for none.
    /// </summary>
    public string ImageName { get; set; }

    public AMVImageSize ImageSize { get; set; }

    public ImageStyle ImageStyle { get; set; }

    public BootInlineMode Mode { get; set; }

    public string MainActionText { get; set; }

    public IMvxAsyncCommand MainActionCommand { get; set; }

    public string SecondaryActionText { get; set; }

    public IMvxAsyncCommand SecondaryActionCommand { get; set; }
}
