/*
 * Lets the user choose whether a group takes join requests or is invite-only, writing the choice
 * straight into the Group object passed in Prepare so the caller sees it without a returned
 * result.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
	public class GroupJoinPolicySelectionViewModel : BaseViewModel,
		IMvxViewModel<GroupJoinPolicySelectionViewModel.Parameters>
	{
		private Group _group;

		public JoinPolicy Policy
		{
			// Reads and writes JoinPolicy on the shared group, so Prepare must have supplied one
			// before the view binds.
			get => _group.JoinPolicy;
			set
			{
				_group.JoinPolicy = value;
				RaisePropertyChanged(() => Policy);
			}
		}
		public List<SingleOptionItem> Policies { get; }

		public GroupJoinPolicySelectionViewModel(ICoreServices coreServices) : base(coreServices)
		{
			ViewName = "Membership Policy";

            // Each option's Id is its JoinPolicy cast to int, so option ids and Policy values
            // share one numbering.
            Policies = new List<SingleOptionItem>
			{
                new SingleOptionItem { Id = (int)JoinPolicy.AllowRequests, Title = "Allow Requests", Message = "Any angler can request to join the group." },
                new SingleOptionItem { Id = (int)JoinPolicy.InviteOnly, Title = "Invite Only", Message = "Anglers must be invited by an administrator." },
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
