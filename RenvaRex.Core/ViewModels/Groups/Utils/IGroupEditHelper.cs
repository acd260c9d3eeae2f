/*
 * A group edit helper: InitializeAsync takes the view model, and the other calls pick and upload
 * an image, set a location and gate Done.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

public interface IGroupEditHelper
{
	string NameRequiredLabel { get; }
	string DescriptionRequiredLabel { get; }
	Point DefaultLocation { get; }
	string LocationRadiusString { get; }
	Task InitializeAsync(IGroupEditViewModel viewModel);
	Task PickImageAsync();
    Task SetNewLocationAsync();
    Task SubmitImageToUpload();
    bool CanExecuteDone();
}
