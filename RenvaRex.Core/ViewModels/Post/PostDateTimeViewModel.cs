/*
 * Date-and-time step that stores a capture time on a Catch post as an epoch value and shows it in
 * the user's date and time formats. On a fresh start it defaults to now, or to the creation time
 * found in the metadata of the post's first media. After restored state, it keeps the saved value
 * instead. Choosing a date opens the time picker next. Any real change to the capture time sets
 * ShouldRequestWeather on the shared state.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaMetadata;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Post;

public class PostDateTimeViewModel : PostBaseCreationViewModel
{
	private readonly IBrandableCore _brandable;
	private readonly IPreferencesModel _preferences;
	private readonly IMediaMetadataInspectorService _mediaMetadataInspectorService;

	private DateTime _initialDateTime;
	private bool _isSelectingDate;
	private bool _isSelectingTime;

	protected override PostCreationStep Step => PostCreationStep.DateTime;
	public string Date => ModelDateTime.ToKindWithoutConversion(DateTimeKind.Local).ToDateString(_preferences.DateFormat.Id);
	public string Time => ModelDateTime.ToKindWithoutConversion(DateTimeKind.Local).ToTimeString(_preferences.TimeFormat.Id);
	public bool IsSelectingDate
	{
		get => _isSelectingDate;
		set => SetProperty(ref _isSelectingDate, value);
	}
	public bool IsSelectingTime
	{
		get => _isSelectingTime;
		set => SetProperty(ref _isSelectingTime, value);
	}

	/// <summary>
	/// Getter falls back to _initialDateTime for posts that are not a Catch, such as a Location, so
	/// those still display a time.
	/// </summary>
	private DateTime ModelDateTime
	{
		get => (PostState.Post as Catch)?.CaptureDateTime.ToDateTime() ?? _initialDateTime;
		set
		{
			// A post that is not a Catch has no capture time to write, so the value is not stored.
			if (PostState.Post is not Catch catchModel)
				return;
			// Comparing epochs means that re-picking the same moment does not trigger a new
			// weather request.
			if (catchModel.CaptureDateTime != value.Epoch())
			{
				PostState.ShouldRequestWeather = true;
			}

			catchModel.CaptureDateTime = value.Epoch();
		}
	}

	public IMvxAsyncCommand ChangeDateCommand { get; }
	public IMvxAsyncCommand ChangeTimeCommand { get; }
	public string AddCatchTimeExplanation => string.Format(Strings.AddCatchTimeExplanation, _brandable.AppName);

	public PostDateTimeViewModel(ICoreServices coreServices,
		IPostCreationFlowService postCreationFlowService,
		IBrandableCore brandable,
		IMediaMetadataInspectorService mediaMetadataInspectorService,
		IPostCreationState state) : base(coreServices, postCreationFlowService, state)
	{
		_brandable = brandable;
		_preferences = coreServices.Preferences.UserPreferences;
		_mediaMetadataInspectorService = mediaMetadataInspectorService;

		ChangeDateCommand = new FAMvxAsyncCommand(PickDateAsync);
		ChangeTimeCommand = new FAMvxAsyncCommand(PickTimeAsync);
	}

	public override void Prepare()
	{
		base.Prepare();

		// Only Catch and Location posts get a tracking name; any other type turns screen tracking
		// off.
		ViewNameForScreenTracking = PostState.Post.Type switch
		{
			EntityType.Catch => "Log a Catch - Date & Time",
			EntityType.Location => "Mark Fishing Spot - Date & Time",
			_ => null
		};
		ShouldTrackScreenView = !string.IsNullOrEmpty(ViewNameForScreenTracking);
	}

	public override async Task Initialize()
	{
		ViewName = Strings.CatchDateAndTime;

		await base.Initialize();

		// Skipped after a restore so the restored capture time is not overwritten by now or by the
		// media time.
		if (!WasDataRestored)
		{
			// _initialDateTime is set in the same statement because it is what non-Catch posts
			// show.
			ModelDateTime = _initialDateTime = DateTime.Now.ToKindWithoutConversion(DateTimeKind.Utc);
			var media = PostState.Post?.Media?.FirstOrDefault();
			if (media is not null)
			{
				var mediaMetadataResult = await _mediaMetadataInspectorService.GetMetadata(media);
				// The media's creation time replaces the now default only when the metadata
				// reports one.
				if (mediaMetadataResult is not null && mediaMetadataResult.HasCreated())
					ModelDateTime = _initialDateTime = mediaMetadataResult.Created!.Value.ToKindWithoutConversion(DateTimeKind.Utc);
			}
		}
	}

	private async Task PickDateAsync()
	{
		var valueWasSelected = false;

		try
		{
			IsSelectingDate = true;

			var localTime = ModelDateTime.ToKindWithoutConversion(DateTimeKind.Local);

			var selectedDate = await SelectDateAsync("DATE", localTime);

			if (selectedDate is not null)
			{
				// Keeps the current time of day and replaces only the date. For example, 3rd 14:30
				// with the 10th picked becomes 10th 14:30, and the time picker then opens at
				// 14:30.
				ModelDateTime = (selectedDate.Value.Date + localTime.TimeOfDay).ToKindWithoutConversion(DateTimeKind.Utc);
				await RaisePropertyChanged(nameof(Date));
				valueWasSelected = true;
			}
		}
		finally
		{
			// Runs even if the picker throws, so the selecting flag never stays stuck true.
			IsSelectingDate = false;
		}

		// Chained after the finally block so the date flag is already cleared when the time picker
		// opens; a dismissed date picker does not open it.
		if (valueWasSelected)
		{
			await PickTimeAsync();
		}
	}

	public async Task PickTimeAsync()
	{
		try
		{
			IsSelectingTime = true;

			var localTime = ModelDateTime.ToKindWithoutConversion(DateTimeKind.Local);

			var selectedTime = await SelectTimeAsync("TIME", localTime.TimeOfDay);

			if (selectedTime is not null)
			{
				// Keeps the current date and replaces only the time of day.
				ModelDateTime = (localTime.Date + selectedTime.Value).ToKindWithoutConversion(DateTimeKind.Utc);
				await RaisePropertyChanged(nameof(Time));
			}
		}
		finally
		{
			IsSelectingTime = false;
		}
	}
}
