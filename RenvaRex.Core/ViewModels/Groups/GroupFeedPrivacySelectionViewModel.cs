/*
 * Lets the user choose whether a group's feed is private or public, writing the choice straight
 * into the Group object passed in Prepare so the caller sees it without a returned result.
 */
using System.Collections.Generic;
using static RenvaRex.Core.Models.Common.Privacy;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
	public class GroupFeedPrivacySelectionViewModel : BaseViewModel,
		IMvxViewModel<GroupFeedPrivacySelectionViewModel.Parameters>
	{
		private Group _group;

        public PrivacyType Privacy
        {
            // Reads and writes FeedPrivacy on the shared group, so Prepare must have supplied one
            // before the view binds.
            get => _group.FeedPrivacy;
            set
            {
                _group.FeedPrivacy = value;
                RaisePropertyChanged(() => Privacy);
            }
        }
		public List<SingleOptionItem> Privacies { get; }

		public GroupFeedPrivacySelectionViewModel(ICoreServices coreServices) : base(coreServices)
		{
			ViewName = "Feed Privacy";
			// Each option's Id is its PrivacyType cast to int, so option ids and Privacy values
			// share one numbering.
			Privacies = new List<SingleOptionItem>
			{
				new SingleOptionItem { Id = (int)PrivacyType.Private, Title = "Private", Message = "Only members can see the group’s feed." },
				new SingleOptionItem { Id = (int)PrivacyType.Public, Title = "Public", Message = "Anyone can see the group’s feed." },
			};
		}

		public void Prepare(Parameters parameter)
		{
            _group = parameter?.Group;
		}

		public class Parameters
		{
            public Group Group { get; set; }
        }
	}
}
