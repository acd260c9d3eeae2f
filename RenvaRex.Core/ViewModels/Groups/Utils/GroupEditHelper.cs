using MvvmCross.Navigation;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.ViewModels.GeoLocation;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// The work behind the group edit screen: the required-field labels from the group rules, the
/// cover photo (picked with a 16:9 crop, uploaded when the group is saved), and the group's region
/// (picked on the exact-location picker, starting from the region the device is in).
/// </summary>
public class GroupEditHelper : IGroupEditHelper
{
	private readonly IGroupBusinessRulesService _groupBusinessRules;
	private readonly ILocationService _locationService;
	private readonly IMvxNavigationService _navigationService;
	private readonly IMediaOutbox _mediaOutbox;

	private IGroupEditViewModel _viewModel;
	private Media _newImage;

	public GroupEditHelper(IGroupBusinessRulesService groupBusinessRules, ILocationService locationService, IMvxNavigationService navigationService, IMediaOutbox mediaOutbox)
	{
		_groupBusinessRules = groupBusinessRules;
		_locationService = locationService;
		_navigationService = navigationService;
		_mediaOutbox = mediaOutbox;
	}

	public string NameRequiredLabel => _groupBusinessRules.GetNameRequiredLabel(_viewModel?.GroupName);

	public string DescriptionRequiredLabel => _groupBusinessRules.GetDescriptionRequiredLabel(_viewModel?.RichDescription?.Text);

	public Point DefaultLocation { get; private set; }

	public string LocationRadiusString => $"{(int)(_viewModel?.LocationRadius ?? 0)} {Strings.DistanceUnit_Miles}";

	public async Task InitializeAsync(IGroupEditViewModel viewModel)
	{
		_viewModel = viewModel;
		_newImage = null;
		DefaultLocation = (await _locationService.GetLocationAsync(LocationRequest.Region))?.Coordinates?.ToPoint();
	}

	public async Task PickImageAsync()
	{
		var options = new MediaPickerOptions
		{
			AllowImages = true,
			AllowVideos = false,
			ForceEditAfterSelection = true,
			AspectRatio = new AspectRatio
			{
				X = 16,
				Y = 9
			}
		};

		var result = await _navigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(options);
		// Only the first picked item is used; closing the picker keeps the current photo.
		var item = result?.FirstOrDefault();
		if (item != null)
		{
			_newImage = item;
			_viewModel.CoverImage = item;
		}
	}

	/// <summary>
	/// Starts from the group's point, else from where the device is; closing the picker keeps the
	/// current point.
	/// </summary>
	public async Task SetNewLocationAsync()
	{
		var location = _viewModel.Location ?? (await _locationService.GetLocationAsync(LocationRequest.NoGPS))?.Coordinates?.ToPoint() ?? DefaultLocation;

		var coordinate = await _navigationService.Navigate<ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters, Coordinate>(new ExactLocationPickerViewModel.Parameters
		{
			IsEditing = true,
			Title = Strings.Group,
			Coordinates = location?.Latitude != null && location.Longitude != null
				? new Coordinate { Latitude = location.Latitude.Value, Longitude = location.Longitude.Value }
				: null
		});

		if (coordinate != null)
		{
			_viewModel.Location = coordinate.ToPoint();
		}
	}

	/// <summary>
	/// Queues the newly picked photo for upload against the group; nothing happens when the photo
	/// was not changed.
	/// </summary>
	public async Task SubmitImageToUpload()
	{
		if (_newImage == null)
			return;

		await _mediaOutbox.SubmitForUpload(_newImage, BlobContainers.Group, "Group Image", EntityType.Group, _viewModel.Group.Id);
		_newImage = null;
	}

	public bool CanExecuteDone()
	{
		if (_viewModel?.Group == null)
			return false;

		return _groupBusinessRules.NameContainsEnoughChars(_viewModel.GroupName)
			&& _groupBusinessRules.DescriptionContainsEnoughWords(_viewModel.RichDescription?.Text)
			// Worldwide (no region, none being picked) or a picked point.
			&& ((_viewModel.Group.Region == null && _viewModel.LocationSet) || _viewModel.Location != null);
	}
}
