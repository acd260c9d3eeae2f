/*
 * Lets a screen edit, check and open a website address and six social user names that live on the
 * ILinks object given to Initialize. Each property reads and writes straight through to that
 * object, and every write raises notifications for the value, its validity flag and the three
 * summary properties, so bound views stay current. Validation accepts empty values and bare names
 * only, so a pasted profile address stays invalid until FormatHandles cuts it down to the name.
 * Navigate turns a value into a profile address and opens it, unless a callback was supplied,
 * which then takes over.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// Edits and opens the website and social handles of a profile or page. The values are read
    /// from and written to the ILinks given to Initialize. An empty value is valid (nothing linked);
    /// a handle may be typed with a leading @ or as the profile's address, which FormatHandles
    /// reduces to the bare user name.
    /// </summary>
    public class LinksViewModelComponent : BaseViewModelComponent, ILinksViewModelComponent
    {
        private static readonly Regex HandleRegex = new Regex(@"^@?[A-Za-z0-9._\-]{1,100}$");
        /// <summary>
        /// Narrower rule for the Twitter handle: 1 to 15 letters, digits or underscores, so
        /// "jane.doe" fails here though it passes HandleRegex.
        /// </summary>
        private static readonly Regex TwitterHandleRegex = new Regex(@"^@?[A-Za-z0-9_]{1,15}$");

        private readonly IBrowserNavigationService _browserNavigationService;
        private ILinks _links;
        /// <summary>
        /// When set, Navigate hands the chosen option to this callback and opens nothing itself.
        /// </summary>
        private Action<ConnectOptions> _navigateCallback;

        public LinksViewModelComponent(ICoreServices coreServices, IBrowserNavigationService browserNavigationService) : base(coreServices)
        {
            _browserNavigationService = browserNavigationService;

            NavigateToWebsiteCommand = new FAMvxCommand(() => Navigate(ConnectOptions.Website));
            NavigateToFacebookCommand = new FAMvxCommand(() => Navigate(ConnectOptions.Facebook));
            NavigateToInstagramCommand = new FAMvxCommand(() => Navigate(ConnectOptions.Instagram));
            NavigateToYoutubeCommand = new FAMvxCommand(() => Navigate(ConnectOptions.Youtube));
            NavigateToSolrolinCommand = new FAMvxCommand(() => Navigate(ConnectOptions.Solrolin));
            NavigateToTwitterCommand = new FAMvxCommand(() => Navigate(ConnectOptions.Twitter));
            NavigateToTikTokCommand = new FAMvxCommand(() => Navigate(ConnectOptions.TikTok));
            FormatHandlesCommand = new FAMvxCommand(FormatHandles);
        }

        public string WebsiteUrl
        {
            // Before Initialize, or with null links, every getter returns null, which makes every
            // validity flag true and ValidationMessage null.
            get => _links?.WebsiteUrl;
            set
            {
                // Without links the edit is dropped and no notification is raised.
                if (_links == null) return;
                _links.WebsiteUrl = value;
                RaiseLinkChanged(nameof(WebsiteUrl), nameof(IsWebsiteUrlValid));
            }
        }

        public string FacebookUsername
        {
            get => _links?.FacebookHandle?.Username;
            // SetHandle skips both the write and the notifications when the handle object is null;
            // Initialize creates missing handles so edits have a target.
            set => SetHandle(_links?.FacebookHandle, value, nameof(FacebookUsername), nameof(IsFacebookUsernameValid));
        }

        public string InstagramUsername
        {
            get => _links?.InstagramHandle?.Username;
            set => SetHandle(_links?.InstagramHandle, value, nameof(InstagramUsername), nameof(IsInstagramUsernameValid));
        }

        public string TwitterHandle
        {
            get => _links?.TwitterHandle?.Username;
            set => SetHandle(_links?.TwitterHandle, value, nameof(TwitterHandle), nameof(IsTwitterHandleValid));
        }

        public string YoutubeUsername
        {
            get => _links?.YouTubeHandle?.Username;
            set => SetHandle(_links?.YouTubeHandle, value, nameof(YoutubeUsername), nameof(IsYoutubeUsernameValid));
        }

        public string SolrolinUsername
        {
            get => _links?.SolroLinHandle?.Username;
            set => SetHandle(_links?.SolroLinHandle, value, nameof(SolrolinUsername), nameof(IsSolrolinUsernameValid));
        }

        public string TikTokUsername
        {
            get => _links?.TikTokHandle?.Username;
            set => SetHandle(_links?.TikTokHandle, value, nameof(TikTokUsername), nameof(IsTikTokUsernameValid));
        }

        /// <summary>
        /// Empty is valid; otherwise the value must survive ToWebsiteUri, so a bare host containing
        /// a dot passes once http is added, while a host without a dot or an ftp scheme fails.
        /// </summary>
        public bool IsWebsiteUrlValid => string.IsNullOrWhiteSpace(WebsiteUrl) || ToWebsiteUri(WebsiteUrl) != null;
        /// <summary>
        /// Handles are matched after trimming, so surrounding spaces pass validation even though
        /// they stay stored until FormatHandles runs.
        /// </summary>
        public bool IsFacebookUsernameValid => IsHandleValid(FacebookUsername, HandleRegex);
        public bool IsInstagramUsernameValid => IsHandleValid(InstagramUsername, HandleRegex);
        public bool IsTwitterHandleValid => IsHandleValid(TwitterHandle, TwitterHandleRegex);
        public bool IsYoutubeUsernameValid => IsHandleValid(YoutubeUsername, HandleRegex);
        public bool IsSolrolinUsernameValid => IsHandleValid(SolrolinUsername, HandleRegex);
        public bool IsTikTokUsernameValid => IsHandleValid(TikTokUsername, HandleRegex);

        /// <summary>
        /// True when any handle or the website is filled in.
        /// </summary>
        public bool HasAnySocialHandler =>
            new[] { WebsiteUrl, FacebookUsername, InstagramUsername, TwitterHandle, YoutubeUsername, SolrolinUsername, TikTokUsername }
                .Any(v => !string.IsNullOrWhiteSpace(v));

        /// <summary>
        /// True with no handles at all, since empty values are valid.
        /// </summary>
        public bool AllSocialHandlerAreValid => ValidationMessage == null;

        /// <summary>
        /// The message of the first invalid value, or null when all are valid.
        /// </summary>
        public string ValidationMessage =>
            !IsWebsiteUrlValid ? Strings.WebsiteUrlIsNotValid
            : !IsFacebookUsernameValid ? Strings.FacebookUserNameIsNotValid
            : !IsInstagramUsernameValid ? Strings.InstagramUserNameIsNotValid
            : !IsYoutubeUsernameValid ? Strings.YouTubeUserNameIsNotValid
            : !IsSolrolinUsernameValid ? Strings.SolroLinUserNameIsNotValid
            : !IsTwitterHandleValid ? Strings.TwitterUserNameIsNotValid
            : !IsTikTokUsernameValid ? Strings.TikTokUserNameIsNotValid
            : null;

        public IMvxCommand NavigateToWebsiteCommand { get; set; }
        public IMvxCommand NavigateToFacebookCommand { get; set; }
        public IMvxCommand NavigateToInstagramCommand { get; set; }
        public IMvxCommand NavigateToYoutubeCommand { get; set; }
        public IMvxCommand NavigateToSolrolinCommand { get; set; }
        public IMvxCommand NavigateToTwitterCommand { get; set; }
        public IMvxCommand NavigateToTikTokCommand { get; set; }
        public IMvxCommand FormatHandlesCommand { get; }

        /// <summary>
        /// Missing handle objects are created so edits have somewhere to go.
        /// </summary>
        public void Initialize(ILinks links, Action<ConnectOptions> navigateCallback = null)
        {
            // Calling Initialize again replaces both the links and the callback; omitting the
            // callback restores browser navigation.
            _links = links;
            _navigateCallback = navigateCallback;

            if (_links != null)
            {
                // Writes new SocialHandle objects into the caller's links, so the model itself
                // gains empty handles, not just this component.
                _links.FacebookHandle ??= new SocialHandle();
                _links.SolroLinHandle ??= new SocialHandle();
                _links.InstagramHandle ??= new SocialHandle();
                _links.YouTubeHandle ??= new SocialHandle();
                _links.TwitterHandle ??= new SocialHandle();
                _links.TikTokHandle ??= new SocialHandle();
            }

            // Every getter now reads from the new links, so all bound properties are refreshed at
            // once.
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Trims every value and reduces each handle to its user name ("@name" or
        /// "https://site.com/name" become "name").
        /// </summary>
        public void FormatHandles()
        {
            if (_links == null)
            {
                return;
            }

            // Each assignment goes through its property setter, so every value raises its own
            // notifications; the website is only trimmed, never given a scheme here.
            WebsiteUrl = WebsiteUrl?.Trim();
            FacebookUsername = ToUsername(FacebookUsername);
            InstagramUsername = ToUsername(InstagramUsername);
            TwitterHandle = ToUsername(TwitterHandle);
            YoutubeUsername = ToUsername(YoutubeUsername);
            SolrolinUsername = ToUsername(SolrolinUsername);
            TikTokUsername = ToUsername(TikTokUsername);
        }

        private void Navigate(ConnectOptions option)
        {
            // The callback takes priority: no address is built and the browser service is not
            // used.
            if (_navigateCallback != null)
            {
                _navigateCallback(option);
                return;
            }

            // Empty or invalid values give null and nothing opens; handles pass through ToUsername
            // inside ProfileUrl, so "@jane" still opens the profile for "jane" even if
            // FormatHandles never ran.
            var url = option switch
            {
                ConnectOptions.Website => ToWebsiteUri(WebsiteUrl)?.ToString(),
                ConnectOptions.Facebook => ProfileUrl("https://www.facebook.com/", FacebookUsername),
                ConnectOptions.Instagram => ProfileUrl("https://www.instagram.com/", InstagramUsername),
                ConnectOptions.Youtube => ProfileUrl("https://www.youtube.com/@", YoutubeUsername),
                ConnectOptions.Twitter => ProfileUrl("https://twitter.com/", TwitterHandle),
                ConnectOptions.TikTok => ProfileUrl("https://www.tiktok.com/@", TikTokUsername),
                ConnectOptions.Solrolin => ProfileUrl("https://www.solrolin.com/in/", SolrolinUsername),
                _ => null
            };

            if (url != null)
            {
                // Runs inside ExecuteProtected and asks for the external browser rather than an
                // in-app view.
                ExecuteProtected(() => _browserNavigationService.Navigate(url, forceExternalBrowser: true));
            }
        }

        private void SetHandle(SocialHandle handle, string value, string propertyName, string validityPropertyName)
        {
            if (handle == null) return;
            handle.Username = value;
            RaiseLinkChanged(propertyName, validityPropertyName);
        }

        private void RaiseLinkChanged(string propertyName, string validityPropertyName)
        {
            // The validity flag and the three summary properties have no backing fields and depend
            // on every value, so all of them are raised again on each edit.
            RaisePropertyChanged(propertyName);
            RaisePropertyChanged(validityPropertyName);
            RaisePropertyChanged(nameof(HasAnySocialHandler));
            RaisePropertyChanged(nameof(ValidationMessage));
            RaisePropertyChanged(nameof(AllSocialHandlerAreValid));
        }

        private static bool IsHandleValid(string value, Regex regex) =>
            string.IsNullOrWhiteSpace(value) || regex.IsMatch(value.Trim());

        /// <summary>
        /// Null for an empty name, which makes Navigate skip it; otherwise the prefix followed by
        /// the reduced name.
        /// </summary>
        private static string ProfileUrl(string prefix, string username) =>
            string.IsNullOrWhiteSpace(username) ? null : prefix + ToUsername(username);

        private static Uri ToWebsiteUri(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;
            var text = url.Trim();
            if (!text.Contains("://")) text = "http://" + text;
            return Uri.TryCreate(text, UriKind.Absolute, out var uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                   && uri.Host.Contains('.')
                ? uri
                : null;
        }

        private static string ToUsername(string value)
        {
            // Null stays null and a whitespace-only value becomes an empty string.
            if (string.IsNullOrWhiteSpace(value)) return value?.Trim();
            // Trailing slashes are removed first so an address ending in a slash still yields its
            // last segment; " @jane/ " becomes "@jane", and an address ending "/in/jane/" becomes
            // "jane".
            var text = value.Trim().TrimEnd('/');
            if (text.Contains('/'))
            {
                text = text.Substring(text.LastIndexOf('/') + 1);
            }

            // The @ is stripped after the path is cut, so an address ending "/@jane" also gives
            // "jane".
            return text.TrimStart('@');
        }
    }
}
