/*
 * Binds one editable UI row to a property of an object through reflection, and holds its caption,
 * numeric limits, options and unit settings. GetValue and SetValue reach the bound property, and
 * SubViewConverter picks and caches a converter from the options and entry type. GetDisplayValue
 * prefers that converter's text and otherwise formats the raw value by ModelPropertyType, and
 * IsEmpty builds on it. ShowPicker opens a time picker, writes the choice back as HH:MM and raises
 * ValueUpdated.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using RenvaRex.Core.Converters.SubViewItemConverters;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using MvvmCross;
using MvvmCross.Navigation;
using Newtonsoft.Json;

namespace RenvaRex.Core.Models.UI;

public class SubViewItem
{
  private readonly IMvxNavigationService _navigationService;
  private PropertyInfo _propertyInfo;
  private IPreferencesModel _preferences;
  private object _object;
  private ISubViewItemConverter _subViewConverter;

  public event EventHandler<string> ValueUpdated;

  /// <summary>
  /// Binds the item to propInfo on entity. The other constructors leave both unset, so for them
  /// GetValue returns null and SetValue does nothing.
  /// </summary>
  public SubViewItem(IPreferencesModel preferences, object entity, PropertyInfo propInfo, IMvxNavigationService navigationService)
  {
    _preferences = preferences;
    _object = entity;
    _propertyInfo = propInfo;
    _navigationService = navigationService;

    _unitConversionFactory = new UnitConversionFactory();
  }

  public SubViewItem(IPreferencesModel preferences, IMvxNavigationService navigationService)
  {
    _preferences = preferences;
    _navigationService = navigationService;

    _unitConversionFactory = new UnitConversionFactory();
  }
  /// <summary>
  /// Takes the navigation service from the MvvmCross IoC container, which must already have it
  /// registered.
  /// </summary>
  public SubViewItem(IPreferencesModel preferences)
  {
    _preferences = preferences;
    _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();

    _unitConversionFactory = new UnitConversionFactory();
  }

  public string Id { get; set; }

  public int Section { get; set; }

  public int Row { get; set; }

  public string CaptionKeyValue { get; set; }

  public string Caption { get; set; }

  public float? Min { get; set; }

  public float? Step { get; set; }

  public float? Max { get; set; }

  public float? Default { get; set; }

  public bool WholeNumber { get; set; }

  public List<SubViewItemOption> Options { get; set; }

  public PostMetaData.MetricDisplayUnits MetricDisplayUnit { get; set; }

  public PostMetaData.StorageUnits StorageUnitType { get; set; }

  //Defines what type of imperial will display in the UI.
  public PostMetaData.ImperialDisplayUnits ImperialUnitType { get; set; }

  public PostMetaData.PickerTypes? PickerType { get; set; }

  public PostMetaData.EntryTypes? EntryType { get; set; }

  public bool ReadOnly { get; set; }

  public bool IsRequired { get; set; }

  public object GetValue()
  {
    if (_propertyInfo != null && _object != null)
    {
      return _propertyInfo.GetValue(_object);
    }

    return null;
  }

  public void SetValue(object value)
  {
    if (_propertyInfo != null && _object != null)
    {
      _propertyInfo.SetValue(_object, value);
    }
  }

  /// <summary>
  /// Created in every constructor, and supplies the unit converters handed to the entry-type
  /// converters below.
  /// </summary>
  private IUnitConversionFactory _unitConversionFactory;

  /// <summary>
  /// Built lazily and cached. A non-empty Options list first yields an options converter, but a
  /// matching EntryType then replaces it, so the entry type wins. WaterCurrent and SlowSpeed both
  /// get the slow-speed unit converter. If nothing matches, the result stays null and is
  /// re-evaluated on each get, and assigning null also forces a rebuild.
  /// </summary>
  public ISubViewItemConverter SubViewConverter
  {
    get
    {
      if (_subViewConverter == null)
      {
        if (Options != null && Options.Count > 0)
        {
          _subViewConverter = new SubitemOptionsConverter(this, _preferences);
        }

        switch (EntryType)
        {
          case PostMetaData.EntryTypes.AirPressure:
            _subViewConverter = new SubitemAirPressureConverter(this, _preferences, _unitConversionFactory.CreateAirPressureConverter());
            break;

          case PostMetaData.EntryTypes.Distance:
            _subViewConverter = new SubitemDistanceConverter(this, _preferences, _unitConversionFactory.CreateDistanceConverter());
            break;

          case PostMetaData.EntryTypes.Depth:
            _subViewConverter = new SubitemDepthConverter(this, _preferences, _unitConversionFactory.CreateDepthConverter());
            break;

          case PostMetaData.EntryTypes.Humidity:
            _subViewConverter = new SubitemHumidityConverter(this, _preferences);
            break;

          case PostMetaData.EntryTypes.TemperaturePicker:
            _subViewConverter = new SubitemTemperatureConverter(this, _preferences, _unitConversionFactory.CreateTemperatureConverter());
            break;

          case PostMetaData.EntryTypes.Size:
            _subViewConverter = new SubitemSizeConverter(this, _preferences, _unitConversionFactory.CreateSizeConverter());
            break;

          case PostMetaData.EntryTypes.DurationPicker:
            _subViewConverter = new SubitemDurationConverter(this, _preferences);
            break;

          case PostMetaData.EntryTypes.Weight:
            _subViewConverter = new SubitemWeightConverter(this, _preferences, _unitConversionFactory.CreateWeightConverter());
            break;

          case PostMetaData.EntryTypes.WaterCurrent:
            _subViewConverter = new SubitemWaterCurrentConverter(this, _preferences, _unitConversionFactory.CreateSlowSpeedConverter());
            break;

          case PostMetaData.EntryTypes.SlowSpeed:
            _subViewConverter = new SubitemSlowSpeedConverter(this, _preferences, _unitConversionFactory.CreateSlowSpeedConverter());
            break;
        }
      }

      return _subViewConverter;
    }
    set => _subViewConverter = value;
  }

  /// <summary>
  /// Returns a summary model carrying only the given id, or null when id is null.
  /// </summary>
  private UserTackleBoxSummaryModel CreateUserTackleBox(string id)
  {
    if (id != null)
    {
      return new UserTackleBoxSummaryModel()
      {
        Id = id
      };
    }

    return null;
  }

  /// <summary>
  /// Reads only characters 0-1 as hours and 3-4 as minutes, so seconds are dropped: "07:45:30"
  /// gives 7*60+45 = 465 minutes. Strings shorter than five characters return noon, 720 minutes.
  /// Other wrong lengths are logged but still parsed. A field that fails to parse becomes 0, and
  /// the error flag limits logging to one entry. Nothing is range-checked, so "25:99" gives 1599
  /// minutes.
  /// </summary>
  public static TimeSpan? TimeSpanFromString(string hhmm)
  {
    var error = false;

    if (hhmm.Length != 5 && hhmm.Length != 8)
    {
      RenvaRexLogger.Instance.Error($"Invalid default time [{hhmm}], should be exactly HH:MM or HH:MM:SS");
      error = true;
    }

    var hour = 12;
    var minute = 0;

    if (hhmm.Length < 5)
    {
      return TimeSpan.FromMinutes((hour * 60) + minute);
    }

    if (!Int32.TryParse(hhmm.Substring(0, 2), out hour) && !error)
    {
      RenvaRexLogger.Instance.Error($"Invalid default time [{hhmm}], should be exactly HH:MM or HH:MM:SS");
      error = true;
    }

    if (!Int32.TryParse(hhmm.Substring(3, 2), out minute) && !error)
    {
      RenvaRexLogger.Instance.Error($"Invalid default time [{hhmm}], should be exactly HH:MM or HH:MM:SS");
      error = true;
    }

    return TimeSpan.FromMinutes((hour * 60) + minute);
  }

  /// <summary>
  /// PickerType must be set, because .Value throws on null, and only Time_Picker is handled. The
  /// stored string, if any, seeds the picker. A null selection leaves the value unchanged and
  /// raises no event.
  /// </summary>
  public async Task ShowPicker()
  {
    if (PickerType.Value == PostMetaData.PickerTypes.Time_Picker)
    {
      TimeSpan? defaultTime = null;
      var defaultTimeAsStr = GetValue() as string;
      if (!string.IsNullOrEmpty(defaultTimeAsStr))
      {
        defaultTime = TimeSpanFromString(defaultTimeAsStr);
      }

      var selectedTime = await Mvx.IoCProvider.Resolve<ICommonPickers>().SelectTimeAsync(Strings.ResolveString(CaptionKeyValue), defaultTime);

      if (selectedTime != null)
      {
        // The selected arg is the string representation of the actual time selected

        SetValue($"{selectedTime.Value.Hours:00}:{selectedTime.Value.Minutes:00}");

        // Subscribers get the AM/PM text, while the property keeps the zero-padded 24-hour form
        // such as "21:05", which TimeSpanFromString reads back.
        ValueUpdated?.Invoke(this, selectedTime.ToTimeString(TimeFormat.AMPM));
      }
    }
  }

  public PostMetaData.ModelPropertyTypes ModelPropertyType { get; set; }

  /// <summary>
  /// True for empty display text or the empty-field placeholder. GetDisplayValue, including the
  /// converter lookup, runs up to twice.
  /// </summary>
  public bool IsEmpty => string.IsNullOrEmpty(GetDisplayValue()) || GetDisplayValue() == Strings.Common_EmptyField;

  /// <summary>
  /// A converter, when one exists, fully decides the text. Otherwise a null value gives the
  /// placeholder, StringHHMM parses the stored time and formats it as AM/PM, IdDescriptionString
  /// shows the Description, and any other property type returns the literal UNDEFINED.
  /// </summary>
  public string GetDisplayValue()
  {
    if (SubViewConverter != null)
    {
      return SubViewConverter.ValueDisplay;
    }

    var value = GetValue();

    if (value == null)
    {
      return Strings.Common_EmptyField;
    }

    string keyName;

    switch (ModelPropertyType)
    {
      case PostMetaData.ModelPropertyTypes.StringHHMM:

        keyName = value as string;

        if (string.IsNullOrEmpty(keyName))
        {
          return Strings.Common_EmptyField;
        }

        var time = TimeSpanFromString(keyName);
        return time != null ? time.ToTimeString(TimeFormat.AMPM) : Strings.Common_EmptyField;
      case PostMetaData.ModelPropertyTypes.IdDescriptionString:
        if (value is IdDescription<string> idDescription)
        {
          return idDescription.Description;
        }

        // A value of the wrong type is logged and shown as the placeholder instead of being
        // thrown.
        RenvaRexLogger.Instance.Error("Invalid Value Mapping for IdDescription<String>");
        return Strings.Common_EmptyField;
      default:
        keyName = "UNDEFINED";
        break;
    }

    return keyName;
  }
}
