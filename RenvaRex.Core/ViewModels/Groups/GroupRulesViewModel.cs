using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
	/// <summary>
	/// Shows a group's rules. When editing, the text is written to the Group passed in on Done; the
	/// edit screen sends it later with the other changes. Closing without Done keeps the old rules.
	/// </summary>
	public class GroupRulesViewModel : BaseViewModel, IMvxViewModel<GroupRulesViewModel.Parameters>
	{
		private Group _group;
		private string _rules;

		public GroupRulesViewModel(ICoreServices coreServices) : base(coreServices)
		{
			ViewName = "Group Rules";
			DoneCommand = new FAMvxAsyncCommand(DoneAsync);
		}

		public bool IsEditing { get; private set; }

		public string Rules
		{
			get => _rules;
			set => SetProperty(ref _rules, value);
		}

		public IMvxAsyncCommand DoneCommand { get; }

		public void Prepare(Parameters parameter)
		{
			_group = parameter?.Group;
			IsEditing = parameter?.IsEditing ?? false;
			_rules = _group?.Rules;
		}

		private async Task DoneAsync()
		{
			if (IsEditing && _group != null)
			{
				_group.Rules = string.IsNullOrWhiteSpace(Rules) ? null : Rules.Trim();
			}

			await NavigationService.Close(this);
		}

		public class Parameters
		{
			public Group Group { get; set; }

			public bool IsEditing { get; set; }
		}
	}
}
