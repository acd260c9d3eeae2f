using System.Collections.Generic;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;
using static RenvaRex.Core.Models.Common.Privacy;

namespace RenvaRex.Core.ViewModels.Groups
{
	/// <summary>
	/// Picks who can find and see the group. The choice is written straight to the group passed
	/// in.
	/// </summary>
	public class GroupPrivacySelectionViewModel : BaseViewModel,
		IMvxViewModel<GroupPrivacySelectionViewModel.Parameters>
	{
		private Group _group;

		public bool IsEditing { get; private set; }

		public GroupPrivacy Visibility
		{
			get => _group.Visibility;
			set
			{
				_group.Visibility = value;
				RaisePropertyChanged(() => Visibility);
			}
		}

		public List<SingleOptionItem> Visibilities { get; }

		public GroupPrivacySelectionViewModel(ICoreServices coreServices) : base(coreServices)
		{
			ViewName = "Group Privacy";
			// Option Ids are the GroupPrivacy values cast to int, so a selected Id maps back to the
			// enum.
			Visibilities = new List<SingleOptionItem>
			{
				new SingleOptionItem { Id = (int)GroupPrivacy.Public, Title = "Public", Message = "Anyone can find the group and see who is in it." },
				new SingleOptionItem { Id = (int)GroupPrivacy.Private, Title = "Private", Message = "Only members can see who is in the group." },
			};
		}

		public void Prepare(Parameters parameter)
		{
			_group = parameter?.Group;
			IsEditing = parameter?.IsEditing ?? false;
		}

		public class Parameters
		{
			public Group Group { get; set; }
			public bool IsEditing { get; set; }
		}
	}
}
