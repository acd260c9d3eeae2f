/*
 * Links a one-column picker to a SubViewItem whose stored value is an IdDescription of int, string
 * or float, translating between that stored value and picker rows. Row 0 is a "Select" placeholder
 * meaning no choice, and row n stands for option index n-1, which is held in _selectedOption. The
 * constructor resolves the stored value to an option index once. Selected and SetValue only move
 * that pending index, and nothing reaches the item until SetModelValue runs. ValueDisplay rereads
 * the item on every get, so it shows what is stored rather than any pending pick.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemOptionsConverter : ISubViewItemConverter<int?>
{
    private readonly SubViewItem _item;
    /// <summary>
    /// Zero-based index into _item.Options, or null when nothing is chosen; picker rows are always
    /// this value plus one.
    /// </summary>
    private int?                 _selectedOption;
    /// <summary>
    /// Changed only through the CurrentSelectionTitle setter, which raises PropertyChanged.
    /// </summary>
    private string               _currentSelectionTitle;


	public event EventHandler                    UnitsChanged;
	public event PropertyChangedEventHandler     PropertyChanged;


    public SubitemOptionsConverter(SubViewItem item, IPreferencesModel preferences)
    {
        _item = item;

        var raw = _item.GetValue();

        // A missing stored value leaves the picker on the placeholder row.
        if (raw == null)
        {
            _selectedOption = null;
            return;
        }

        // For any ModelPropertyType not handled below, _selectedOption keeps its default of null.
        switch (_item.ModelPropertyType)
        {
            case PostMetaData.ModelPropertyTypes.IdDescriptionInt:
            {
                var selectedIntOption = raw as IdDescription<int>;
                // Looks for an exact match first. opt.Id is compared as a nullable long, so
                // options without an Id never match here.
                var option            = _item.Options.Where(opt => (long?)opt.Id == selectedIntOption!.Id).FirstOrDefault();

                // Falls back to a range match where Min is inclusive and Max is exclusive. For
                // example, a stored Id of 25 with no exact Id match selects an option with Min 20
                // and Max 30.
                option ??= _item.Options.Where(opt => opt.Min <= selectedIntOption!.Id && opt.Max > selectedIntOption.Id).FirstOrDefault();

                // An unmatched stored value makes construction fail, so the converter cannot be
                // built for that item.
                if (option == null)
                    throw new FormElementException("Some of the data is incompatible with your current version, please update to the latest version of the app.", new Exception("Could not find stored id for : " + selectedIntOption!.Description + " - " + selectedIntOption.Id));

                // The option came from this same list, so IndexOf finds it and returns its
                // position.
                _selectedOption = _item.Options.IndexOf(option);
                break;
            }

            case PostMetaData.ModelPropertyTypes.IdDescriptionString:
            {
                var selectedStringOption = raw as IdDescription<string>;
                // String values are matched only exactly on StrId; there is no range fallback.
                var option               = _item.Options.Where(opt => opt.StrId == selectedStringOption!.Id).FirstOrDefault();

                if (option == null)
                    throw new FormElementException("Some of the data is incompatible with your current version, please update to the latest version of the app.", new Exception("Could not find stored id for : " + selectedStringOption!.Description + " - " + selectedStringOption.Id));

                _selectedOption = _item.Options.IndexOf(option);
                break;
            }

            case PostMetaData.ModelPropertyTypes.IdDescriptionFloat:
            {
                var selectedFloatOption = raw as IdDescription<float>;
                // Float values are matched against Min rather than Id, because SetModelValue
                // stores a float option's Min as its Id.
                var option              = _item.Options.Where(opt => opt.Min == selectedFloatOption!.Id).FirstOrDefault();

                // Range fallback, with the same Min-inclusive, Max-exclusive rule as the int case.
                option ??= _item.Options.Where(opt => opt.Min <= selectedFloatOption!.Id && opt.Max > selectedFloatOption.Id).FirstOrDefault();

                if (option == null)
                    throw new FormElementException("Some of the data is incompatible with your current version, please update to the latest version of the app.", new Exception("Could not find stored id for : " + selectedFloatOption!.Description + " - " + selectedFloatOption.Id));

                _selectedOption = _item.Options.IndexOf(option);
                break;
            }
        }
    }

    public int NumberComponents
    {
        get { return 1; }
    }

    /// <summary>
    /// The component argument is ignored, and one extra row is added for the placeholder. For
    /// example, 3 options give 4 rows.
    /// </summary>
    public int GetRowsFormComponent(int compoment)
    {
        return _item.Options.Count + 1;
    }

    /// <summary>
    /// Row 0 shows the common "Select" text, and row 2 shows Options[1].DisplayName.
    /// </summary>
    public string GetDisplayValueForComponentRow(int component, int row)
    {
        if (row == 0)
            return Strings.Common_Select;

        row -= 1;

        return _item.Options[row].DisplayName;


    }

    /// <summary>
    /// Records the pick without writing it to the item; SetModelValue has to be called afterwards.
    /// </summary>
    public void Selected(int component, int row)
    {

        if (row == 0)
        {
            _selectedOption = null;
            return;
        }

        _selectedOption = row - 1;
    }

    /// <summary>
    /// Inverse of Selected: a stored index of 1 starts the picker on row 2, and no selection starts
    /// it on row 0.
    /// </summary>
    public int GetDefaultSelected(int component)
    {
        if (_selectedOption != null)
            return _selectedOption.Value + 1;

        return 0;
    }

    public string CurrentSelectionTitle
    {
        get
        {
            return _currentSelectionTitle;
        }
        set
        {
            // Notifies listeners only on an actual change, so assigning the same title again
            // raises no event.
            if (_currentSelectionTitle != value)
            {
                _currentSelectionTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
            }
        }
    }

    /// <summary>
    /// Repeats the constructor's lookup against the item's current value and returns the matched
    /// DisplayName. It throws the same FormElementException when no option matches.
    /// </summary>
    public string ValueDisplay
    {
        get 
        {
            var raw = _item.GetValue();

            // "-" means no stored value, while the default branch below returns an empty string
            // for unhandled property types.
            if (raw == null)
                return "-";

            switch (_item.ModelPropertyType)
            {
                case PostMetaData.ModelPropertyTypes.IdDescriptionInt:
                {
                    var selectedIntOption = raw as IdDescription<int>;
                    var option            = _item.Options.Where(opt => (long?)opt.Id == selectedIntOption!.Id).FirstOrDefault();

                    option ??= _item.Options.Where(opt => opt.Min <= selectedIntOption!.Id && opt.Max > selectedIntOption.Id).FirstOrDefault();

                    if (option == null)
                        throw new FormElementException("Some of the data is incompatible with your current version, please update to the latest version of the app.", new Exception("Could not find stored id for : " + selectedIntOption!.Description + " - " + selectedIntOption.Id));

                    return option.DisplayName;                        
                }

                case PostMetaData.ModelPropertyTypes.IdDescriptionString:
                {
                    var selectedStringOption = raw as IdDescription<string>;
                    var option               = _item.Options.Where(opt => opt.StrId == selectedStringOption!.Id).FirstOrDefault();

                    if (option == null)
                        throw new FormElementException("Some of the data is incompatible with your current version, please update to the latest version of the app.", new Exception("Could not find stored id for : " + selectedStringOption!.Description + " - " + selectedStringOption.Id));

                    return option.DisplayName;
                }

                case PostMetaData.ModelPropertyTypes.IdDescriptionFloat:
                {
                    var selectedFloatOption = raw as IdDescription<float>;
                    var option              = _item.Options.Where(opt => opt.Min == selectedFloatOption!.Id).FirstOrDefault();

                    option ??= _item.Options.Where(opt => opt.Min <= selectedFloatOption!.Id && opt.Max > selectedFloatOption.Id).FirstOrDefault();

                    if (option == null)
                        throw new FormElementException("Some of the data is incompatible with your current version, please update to the latest version of the app.", new Exception("Could not find stored id for : " + selectedFloatOption!.Description + " - " + selectedFloatOption.Id));

                    return option.DisplayName;
                }

                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Converts the pending index into an IdDescription and writes it to the item, or clears the
    /// item when there is no selection.
    /// </summary>
    public void SetModelValue()
    {
        if (_selectedOption != null)
        {
            try
            { 
                switch (_item.ModelPropertyType)
                {
                    case PostMetaData.ModelPropertyTypes.IdDescriptionInt:
                    {
                        // For int items the option's Id is preferred; Min is used only when Id is
                        // absent.
                        if (_item.Options[_selectedOption.Value].Id.HasValue)
                        {
                            _item.SetValue(new IdDescription<int>() 
                                {
                                    Id = Convert.ToInt32(_item.Options[_selectedOption.Value].Id!.Value),
                                    Description = _item.Options[_selectedOption.Value].DisplayName
                                });
                        }
                        else if (_item.Options[_selectedOption.Value].Min.HasValue)
                        {
                            _item.SetValue(new IdDescription<int>()
                            {
                                    Id = Convert.ToInt32(_item.Options[_selectedOption.Value].Min!.Value),
                                    Description = _item.Options[_selectedOption.Value].DisplayName
                            });
                        }
                        else 
                        {
                            throw new Exception("Null Int Value Id for " + _item.Options[_selectedOption.Value].DisplayName);
                        }
                        break;
                    }

                    // Float items always store the option's Min, which is the value the
                    // constructor matches exactly.
                    case PostMetaData.ModelPropertyTypes.IdDescriptionFloat:
                    {
                        if (_item.Options[_selectedOption.Value].Min.HasValue)
                            {
                                _item.SetValue(new IdDescription<float>()
                                {
                                    Id = _item.Options[_selectedOption.Value].Min!.Value,
                                    Description = _item.Options[_selectedOption.Value].DisplayName
                                });
                            }
                        else 
                        {
                            throw new Exception("Null Min (float) Value Id for " + _item.Options[_selectedOption.Value].DisplayName);
                        }
                        break;
                    }

                        case PostMetaData.ModelPropertyTypes.IdDescriptionString:
                        {
                            // String items need a StrId; an option without one cannot be stored.
                            if (_item.Options[_selectedOption.Value].StrId != null)
                            {
                                _item.SetValue(new IdDescription<string>()
                                {
                                    Id = _item.Options[_selectedOption.Value].StrId,
                                    Description = _item.Options[_selectedOption.Value].DisplayName
                                });
                            }
                            else 
                            {
                                throw new Exception("Null String Value Id for " + _item.Options[_selectedOption.Value].DisplayName);
                            }
                            break;
                        }   
                }
            }
            catch (Exception ex)
            {
                // Every failure in the switch is logged and swallowed, including a missing id, a
                // failed conversion or an index outside Options. Because each throw happens before
                // SetValue, the item keeps its earlier value.
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
        else
        {
            // A null selection, from choosing row 0, clears the stored value.
            _item.SetValue(null);                    
        }
    }

    /// <summary>
    /// A null argument is ignored, so this method cannot clear a selection; only Selected with row
    /// 0 can.
    /// </summary>
    public void SetValue(int? value)
    {
        if (value != null)
           _selectedOption = value.Value;
    }

    /// <summary>
    /// Returns the pending index, which may differ from the item's stored value until SetModelValue
    /// is called.
    /// </summary>
    public int? GetValue()
    {
        return _selectedOption;
    }
}
