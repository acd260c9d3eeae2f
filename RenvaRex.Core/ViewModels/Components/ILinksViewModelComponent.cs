/*
 * A component holding a website URL and several social handles. Each is an editable string paired
 * with a read-only validity flag and a navigation command. Because the interface extends
 * INotifyPropertyChanged, bindings can follow changes to the values and their validity. Initialize
 * reads the values from an ILinks. Its optional navigation callback receives ConnectOptions and is
 * null when the caller omits it.
 */
using RenvaRex.Core.Models;
using MvvmCross.Commands;
using System;

namespace RenvaRex.Core.ViewModels.Components
{
    public interface ILinksViewModelComponent : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsWebsiteUrlValid { get; }
        bool IsInstagramUsernameValid { get; }
        bool IsTwitterHandleValid { get; }
        bool IsFacebookUsernameValid { get; }
        bool IsYoutubeUsernameValid { get; }
        bool IsSolrolinUsernameValid { get; }
        bool IsTikTokUsernameValid { get; }
        string WebsiteUrl { get; set; }
        string InstagramUsername { get; set; }
        string TwitterHandle { get; set; }
        string FacebookUsername { get; set; }
        string YoutubeUsername { get; set; }
        string SolrolinUsername { get; set; }
        string TikTokUsername { get; set; }
        IMvxCommand NavigateToWebsiteCommand { get; set; }
        IMvxCommand NavigateToFacebookCommand { get; set; }
        IMvxCommand NavigateToInstagramCommand { get; set; }
        IMvxCommand NavigateToYoutubeCommand { get; set; }
        IMvxCommand NavigateToSolrolinCommand { get; set; }
        IMvxCommand NavigateToTwitterCommand { get; set; }
        IMvxCommand NavigateToTikTokCommand { get; set; }

        IMvxCommand FormatHandlesCommand { get; }

        void Initialize(ILinks links, Action<ConnectOptions> navigateCallback = null);
        /// <summary>
        /// Form-level state for the handles as a whole: whether any handle is present, whether all
        /// are valid, and the validation text to show.
        /// </summary>
        bool HasAnySocialHandler { get; }
        bool AllSocialHandlerAreValid { get; }
        string ValidationMessage { get; }
        void FormatHandles();
    }
}
