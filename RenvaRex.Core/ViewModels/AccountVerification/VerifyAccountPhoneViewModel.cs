/*
 * Prepare fills the country and number either from the number passed in or from the device's
 * country. SelectCountry can replace the country later through SetCountry, which keeps
 * CountryAbbreviation and CountryAndCode in step. NextAsync validates the three fields, converts
 * them to one international number, requests a code for it, announces it with an unconfirmed
 * VerificationMessage and opens the code screen with the same number. The messenger subscription
 * made in the constructor lasts until the view model finishes, and a confirmed SMS message closes
 * this step; VerifyAccountViewModel, listening to the same message, then marks the account
 * verified and closes too.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.ViewModels.AccountVerification.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.AccountVerification
{
    /// <summary>
    /// Verification by text message: the user picks the country and types the mobile number;
    /// Next sends a code to it, reports the new (unconfirmed) number with a VerificationMessage
    /// and opens the code screen. The number passed in is split into country and national part;
    /// without one the device's country is used.
    /// </summary>
    public class VerifyAccountPhoneViewModel : BaseViewModel, IMvxViewModel<VerifyAccountPhoneViewModel.Parameters>
    {
        private readonly IProfileValidator _profileValidator;
        private readonly IPhoneNumberService _phoneNumberService;
        private readonly IAccountService _accountService;
        private readonly IContextMenu _contextMenu;
        private readonly IDeviceInfoPlugin _deviceInfo;

        private string _countryAbbreviation;
        private string _countryAndCode;
        private string _phone;
        private ValidationState _phoneValidationState;
        private string _phoneValidationMessage;
        private bool _phoneIsLoading;
        private bool _isLoading;
        /// <summary>
        /// Disposed in ViewDestroy when the view model finishes, which ends the subscription.
        /// </summary>
        private readonly MvxSubscriptionToken _verificationToken;

        public VerifyAccountPhoneViewModel(
            ICoreServices coreServices,
            IProfileValidator profileValidator,
            IPhoneNumberService phoneNumberService,
            IAccountService accountService,
            IContextMenu contextMenu,
            IDeviceInfoPlugin deviceInfo)
            : base(coreServices)
        {
            _profileValidator = profileValidator;
            _phoneNumberService = phoneNumberService;
            _accountService = accountService;
            _contextMenu = contextMenu;
            _deviceInfo = deviceInfo;

            SelectCountryCommand = new FAMvxCommand(SelectCountry);
            NextCommand = new FAMvxAsyncCommand(NextAsync, () => !IsLoading);

            // Once the code screen confirms the number, this step is done too.
            _verificationToken = Messenger.SubscribeOnMainThread<VerificationMessage>(message =>
            {
                // Unconfirmed messages, including the one this screen publishes in NextAsync, are
                // ignored, and so are confirmed email messages.
                if (message.Type == VerificationType.SMS && message.IsConfirmed)
                {
                    NavigationService.Close(this);
                }
            });

            ViewName = "What's your mobile number?";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Verify Account - Phone";
        }

        public string CountryAbbreviation
        {
            get => _countryAbbreviation;
            set => SetProperty(ref _countryAbbreviation, value);
        }

        /// <summary>
        /// The country and its calling code as shown beside the number, e.g. "US +1".
        /// </summary>
        public string CountryAndCode
        {
            get => _countryAndCode;
            set => SetProperty(ref _countryAndCode, value);
        }

        public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }

        public ValidationState PhoneValidationState
        {
            get => _phoneValidationState;
            set => SetProperty(ref _phoneValidationState, value);
        }

        public string PhoneValidationMessage
        {
            get => _phoneValidationMessage;
            set => SetProperty(ref _phoneValidationMessage, value);
        }

        public bool PhoneIsLoading
        {
            get => _phoneIsLoading;
            set => SetProperty(ref _phoneIsLoading, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
                RaisePropertyChanged(() => NextCommand);
            }
        }

        public string NextTitle => "Send code";

        public IMvxCommand SelectCountryCommand { get; }

        public IMvxAsyncCommand NextCommand { get; }

        public void Prepare(Parameters parameter)
        {
            // A null parameter passes a null number to Parse, as does the empty Parameters that
            // VerifyAccountViewModel sends.
            var parsed = _phoneNumberService.Parse(parameter?.PhoneNumber);
            // The property pattern matches any non-null result, so a parsed tuple supplies
            // country, calling code and national number together.
            if (parsed is { } number)
            {
                SetCountry(number.countryAbbreviation, number.callCode);
                Phone = number.number;
            }
            else
            {
                // Without a parsed number, the device's country code is upper-cased and looked up
                // case-insensitively. A device with no country, or with one missing from
                // CountryCodeList, gets no calling code, so CountryAndCode ends up null and Phone
                // stays unset.
                var abbreviation = _deviceInfo.CountryCode?.ToUpperInvariant();
                SetCountry(abbreviation, FindCountry(abbreviation)?.CallCode);
            }
        }

        private static CountryCodeList.Country FindCountry(string abbreviation) =>
            CountryCodeList.AllCountries.FirstOrDefault(c => string.Equals(c.Id, abbreviation, StringComparison.OrdinalIgnoreCase));

        private void SetCountry(string abbreviation, string callCode)
        {
            CountryAbbreviation = abbreviation;
            // A null or empty calling code clears the display text rather than showing a bare
            // abbreviation; otherwise "US" and "+1" give "US +1", and a null abbreviation with
            // "+1" gives " +1", trimmed to "+1".
            CountryAndCode = string.IsNullOrEmpty(callCode) ? null : $"{abbreviation} {callCode}".Trim();
        }

        /// <summary>
        /// Lists the countries by name; picking one sets the country and its calling code.
        /// </summary>
        private void SelectCountry()
        {
            // Each item uses the country's Id as both its Id and the abbreviation, and each Action
            // captures its own country, so picking an entry calls SetCountry with that country's
            // values.
            _contextMenu.Show(new MenuArgs
            {
                Title = "Country",
                Items = CountryCodeList.AllCountries
                    .OrderBy(c => c.Name)
                    .Select(c => new MenuItem
                    {
                        Id = c.Id,
                        Title = $"{c.Name} ({c.CallCode})",
                        Action = () => SetCountry(c.Id, c.CallCode),
                    })
                    .ToList(),
            });
        }

        private async Task NextAsync()
        {
            // CountryAndCode is passed along with the abbreviation and the number, so a country
            // without a calling code reaches the validator as null.
            var result = _profileValidator.ValidatePhone(CountryAbbreviation, CountryAndCode, Phone);
            PhoneValidationState = result.IsValid ? ValidationState.Valid : ValidationState.Invalid;
            PhoneValidationMessage = result.Message;
            if (!result.IsValid)
            {
                return;
            }

            try
            {
                IsLoading = true;
                // The E.164 form built here is the one value used for the request, the published
                // message and the code screen, so all three carry the same number.
                var phoneNumber = _phoneNumberService.AsE164(CountryAbbreviation, Phone);
                await _accountService.SendPhoneVerificationAsync(phoneNumber, AliveToken);

                Messenger.Publish(new VerificationMessage(this, VerificationType.SMS, phoneNumber, false));
                // The code screen opens on top; this screen stays open until the confirmed SMS
                // message closes it through the subscription.
                await NavigationService.Navigate<VerifyAccountCodeViewModel, VerifyAccountCodeViewModel.Parameters>(
                    new VerifyAccountCodeViewModel.Parameters { PhoneNumber = phoneNumber });
            }
            catch (NoNetworkConnectionException)
            {
                SetInvalid(Strings.Common_NoNetwork);
            }
            catch (OperationCanceledException)
            {
            }
            catch (ApiServiceException ex)
            {
                SetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                SetInvalid(Strings.Common_GeneralAppError);
            }
            finally
            {
                // Resets after success and after every catch, which re-enables Send code after any
                // failure; failed validation returns before IsLoading is ever set.
                IsLoading = false;
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // The subscription ends only when finishing, so a view torn down and rebuilt keeps
            // receiving confirmations.
            if (viewFinishing)
            {
                _verificationToken?.Dispose();
            }
        }

        private void SetInvalid(string message)
        {
            PhoneValidationState = ValidationState.Invalid;
            PhoneValidationMessage = message;
        }

        public class Parameters
        {
            /// <summary>
            /// The current number in international form, or null when the user has none.
            /// </summary>
            public string PhoneNumber { get; set; }
        }
    }
}
