/*
 * Lets the user pick one or several preference options from a list and returns the picked ones to
 * the caller. Prepare stores the incoming model, copies its options into Items and sets the
 * heading. ItemSelected then sets IsSelected on those options according to the model's
 * AllowMultipleSelections flag, and Done returns every option still selected as the picker result.
 * Prepare must run before any selection or any read of UseStyleRightCheckbox, because both
 * dereference the stored model.
 */
using System.Collections.ObjectModel;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using MvvmCross.Commands;


namespace RenvaRex.Core.ViewModels.MyProfile
{
    public class PreferenceUnitViewModel : BaseViewModelPicker<PreferenceUnitModel, List<PreferenceOption>>
    {
        #region models
        private ObservableCollection<PreferenceOption> _items;
        PreferenceUnitModel? _preferencesModel;
        #endregion

        #region Constructor
        public PreferenceUnitViewModel(ICoreServices coreServices) : base(coreServices)
        {
            DoneCommand = DoneCommand ?? new FAMvxAsyncCommand(Done);
            OptionSelectedCommand = new FAMvxCommand<PreferenceOption>(ItemSelected);
            ViewName = Strings.Preferences;
        }

        #endregion

        #region Command

        private async Task Done()
        {
            // If nothing is selected, the result is an empty list rather than null.
            var result = Items.Where(itm => itm.IsSelected).ToList();
            await SetPickerResult(result);
        }

        /// <summary>
        /// In single-selection mode, tapping the option that is already selected leaves it
        /// selected, so once something is picked one option always stays chosen. Tapping a
        /// different option clears every item and then selects that one. In multi-selection mode, a
        /// tap switches the option between selected and unselected.
        /// </summary>
        private void ItemSelected(PreferenceOption preference)
        {
            if (preference.IsSelected)
            {
                if (_preferencesModel!.AllowMultipleSelections)
                    preference.IsSelected = false;
            }
            else
            {
                if (!_preferencesModel!.AllowMultipleSelections)
                {
                    // Deselect all options
                    foreach (var itm in Items)
                    {
                        itm.IsSelected = false;
                    }

                    // Select new option
                    preference.IsSelected = true;
                }
                else
                {
                    preference.IsSelected = !preference.IsSelected;
                }
            }
        }


        #endregion

        #region Properties

        public IMvxCommand<PreferenceOption> OptionSelectedCommand { get; }
        public IMvxCommand DoneCommand { get; }

        public ObservableCollection<PreferenceOption> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        private string _heading = string.Empty;

        public string Heading
        {
            get => _heading;
            set => SetProperty(ref _heading, value);
        }

        public bool UseStyleRightCheckbox {
            get => _preferencesModel!.UseStyleRightCheckbox;
        }
        #endregion

        #region Methods
        public override void Prepare(PreferenceUnitModel parameter)
        {
            base.Prepare(parameter);

            _preferencesModel = parameter;

            Heading = _preferencesModel.FormTitle;
            // The new collection holds the same option objects as the model's list, so changes to
            // IsSelected are visible through both.
            var items = new ObservableCollection<PreferenceOption>(_preferencesModel.OptionsList);
            Items = items;

        }
        #endregion
    }
}
