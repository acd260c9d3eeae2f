/*
 * One selectable row of an admin form. It holds the chosen int value and its display text, and it
 * reports whether a required value is present. Its command hands the row itself to the form's
 * selection callback, which fills in Value and ValueText.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Admin.Utils
{
    public class AdminSelectItemViewModel : MvxNotifyPropertyChanged, IListItem
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public bool IsRequired { get; set; }

        public int? _value;

        public int? Value
        {
            get
            {
                return _value;
            }

            set
            {
                SetProperty(ref _value, value);
            }
        }

        public string _valueText;

        public string ValueText
        {
            get
            {
                return _valueText;
            }

            set
            {
                SetProperty(ref _valueText, value);
            }
        }

        /// <summary>
        /// Read by Submit before any service call. A required row is valid only once Value holds a
        /// number, while an optional row always passes.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if(IsRequired)
                {
                    return Value.HasValue;
                }

                return true;
            }
        }

        public IMvxAsyncCommand SelectOptionCommand { get; set; }

        public AdminSelectItemViewModel(string name, Func<AdminSelectItemViewModel, Task> selectOptionAction, bool isRequired = true, int? value = null, string title = null, string text = null)
        {
            Name = name;
            IsRequired = isRequired;
            Value = value;
            // Without explicit text or title, both ValueText and Title come from the SelectX
            // format applied to Name, so the placeholder and the picker title match.
            ValueText = text ?? string.Format(Resources.Strings.SelectX, Name);
            Title = title ?? string.Format(Resources.Strings.SelectX, Name);

            SelectOptionCommand = new FAMvxAsyncCommand(() =>
            {
                return selectOptionAction?.Invoke(this);
            });
        }
    }
}
