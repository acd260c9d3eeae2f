/*
 * Measurement step that edits the weight and length of a Catch post and shows both formatted in
 * the user's preferred units. Each value is chosen through a shared picker service, which receives
 * a constraint description with storage and display units, bounds and step. A successful weight
 * choice opens the length picker next. A choice of zero or less clears the value to null. The
 * post's media are exposed for display beside the entries.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Post;

public class PostWeightLengthViewModel : PostBaseCreationViewModel
{
	private readonly IPreferencesModel _preferences;
	private readonly IWeightConverter _weightConverter;
	private readonly ISizeConverter _sizeConverter;
	private readonly ICommonPickers _commonPickers;
	private bool _isSelectingWeight;
	private bool _isSelectingLength;

	protected override PostCreationStep Step => PostCreationStep.WeightLength;

	/// <summary>
	/// Null when the shared post is not a Catch; Weight and Length then format 0.
	/// </summary>
	private Catch Catch => PostState.Post as Catch;

	public string Weight => _weightConverter.GetString(_preferences.WeightUnit.Id, Catch?.Weight ?? 0);
	public string Length => _sizeConverter.GetString(_preferences.LengthUnit.Id, Catch?.Length ?? 0);

	public bool IsSelectingWeight
	{
		get => _isSelectingWeight;
		set => SetProperty(ref _isSelectingWeight, value);
	}
	public bool IsSelectingLength
	{
		get => _isSelectingLength;
		set => SetProperty(ref _isSelectingLength, value);
	}
	/// <summary>
	/// ToList returns a separate list, and the fallback is an empty list, so bindings never get
	/// null.
	/// </summary>
	public IReadOnlyList<Media> Images => PostState?.Post?.Media?.ToList() ?? new List<Media>();
	/// <summary>
	/// False when the state, post or media is null, since a lifted comparison of null with 0 is
	/// false.
	/// </summary>
	public bool ShowImages => PostState?.Post?.Media?.Count > 0;
	public IMvxAsyncCommand ChangeWeightCommand { get; }
	public IMvxAsyncCommand ChangeLengthCommand { get; }

	public PostWeightLengthViewModel(ICoreServices coreServices,
		IPostCreationFlowService postCreationFlowService,
		IWeightConverter weightConverter,
		IPostCreationState state,
		ISizeConverter sizeConverter,
		ICommonPickers commonPickers)
		: base(coreServices, postCreationFlowService, state)
	{
		_preferences = coreServices.Preferences.UserPreferences;
		_weightConverter = weightConverter;
		_sizeConverter = sizeConverter;
		_commonPickers = commonPickers;

		ChangeWeightCommand = new FAMvxAsyncCommand(PickWeigthAsync);
		ChangeLengthCommand = new FAMvxAsyncCommand(PickLengthAsync);

		ViewName = Strings.AddMeasurements;
		ShouldTrackScreenView = true;
		ViewNameForScreenTracking = "Log a Catch - Measurement";
	}

	private async Task PickWeigthAsync()
	{
		var valueWasSelected = false;

		try
		{
			IsSelectingWeight = true;

			// Weight is stored in grams and shown metrically in kilograms; the picker applies the
			// bounds and the 0.25 step.
			var constraints = new PostMetaData
			{
				PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
				EntryType = PostMetaData.EntryTypes.Weight,
				StorageUnitType = PostMetaData.StorageUnits.Grams,
				MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Kilogram,
				MinValue = 0,
				Step = 0.25f,
				MaxValue = 1250
			};

			var selectedWeight = await _commonPickers.SelectEntry<double?>(_preferences, Strings.FishWeight, Catch.Weight, constraints);

			// A null result means no value was chosen: the weight stays as it was and the length
			// picker is not opened.
			if (selectedWeight is not null)
			{
				var value = selectedWeight.Value;
				// A value of 0 or less is stored as null. For example, picking 0 clears the
				// weight, and the display then shows the formatted 0 fallback.
				Catch.Weight = value > 0 ? selectedWeight : null;
				await RaisePropertyChanged(nameof(Weight));
				valueWasSelected = true;
			}
		}
		finally
		{
			IsSelectingWeight = false;
		}

		// Chained after the finally block so the weight flag is cleared before the length picker
		// opens.
		if (valueWasSelected)
		{
			await PickLengthAsync();
		}
	}

	public async Task PickLengthAsync()
	{
		try
		{
			IsSelectingLength = true;

			// Length is stored and shown in centimetres, with whole-number steps up to 300.
			var constraints = new PostMetaData
			{
				PropertyType = PostMetaData.ModelPropertyTypes.FloatNullable,
				EntryType = PostMetaData.EntryTypes.Size,
				StorageUnitType = PostMetaData.StorageUnits.Centimeter,
				MetricDisplayUnit = PostMetaData.MetricDisplayUnits.Centimeter,
				MinValue = 0,
				Step = 1,
				MaxValue = 300,
				Section = 0,
				Row = 1
			};

			var selectedLength = await _commonPickers.SelectEntry<double?>(_preferences, Strings.FishLength, Catch.Length, constraints);

			if (selectedLength is not null)
			{
				var value = selectedLength.Value;
				// Same rule as weight: a value of 0 or less clears the length to null.
				Catch.Length = value > 0 ? selectedLength : null;
				await RaisePropertyChanged(nameof(Length));
			}
		}
		finally
		{
			// Reset in finally so that a throwing or cancelled picker still clears the flag.
			IsSelectingLength = false;
		}
	}
}
