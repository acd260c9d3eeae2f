using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
	/// <summary>
	/// The group's interests (its tags): the user types a tag and adds it, or removes one from the
	/// list. Changes are written straight into the Group passed in, which is the same instance the
	/// edit screen holds and saves; a group keeps at most five tags.
	/// </summary>
	public class GroupTagSelectionViewModel : BaseViewModel,
		IMvxViewModel<GroupTagSelectionViewModel.Parameters>
	{
		private const int MaxTags = 5;

		private Group _group;
		private string _newTag;

		public FAObservableCollection<TagListItem> Tags { get; } = new FAObservableCollection<TagListItem>();

		public string NewTag
		{
			get => _newTag;
			set => SetProperty(ref _newTag, value);
		}

		public IMvxAsyncCommand AddTagCommand { get; }

		public GroupTagSelectionViewModel(ICoreServices coreServices) : base(coreServices)
		{
			ViewName = "Group Interests";
			AddTagCommand = new FAMvxAsyncCommand(AddTagAsync);
		}

		public void Prepare(Parameters parameter)
		{
			_group = parameter?.Group;
			if (_group != null && _group.Tags == null)
			{
				_group.Tags = new List<string>();
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			await Tags.SwitchToAsync(_group.Tags.Select(CreateItem).ToList(), AliveToken);
		}

		private async Task AddTagAsync()
		{
			var tag = NewTag?.Trim();
			// An empty entry or a tag the group already has changes nothing.
			if (string.IsNullOrEmpty(tag) || _group.Tags.Any(t => string.Equals(t, tag, StringComparison.OrdinalIgnoreCase)))
			{
				return;
			}

			if (_group.Tags.Count >= MaxTags)
			{
				await UserInteraction.ShowBootAsync(new AlertSettings
				{
					Mode = BootAlertMode.Alert,
					Message = string.Format(Strings.YouMustSelectAMaxOfXInterest, MaxTags),
					Title = Strings.ActionRequired
				});
				return;
			}

			_group.Tags.Add(tag);
			await Tags.AddAsync(CreateItem(tag), AliveToken);
			NewTag = null;
		}

		private async Task RemoveTagAsync(TagListItem item)
		{
			_group.Tags.Remove(item.OriginalValue);
			await Tags.RemoveAsync(item, AliveToken);
		}

		private TagListItem CreateItem(string tag)
		{
			var item = new TagListItem
			{
				Id = tag,
				Name = tag,
				OriginalValue = tag,
				Selected = true
			};
			item.DeleteCommand = new FAMvxAsyncCommand(() => RemoveTagAsync(item));
			return item;
		}

		/// <summary>
		/// IsEditing is true when the tags of an existing group are changed from its edit screen.
		/// </summary>
		public class Parameters
		{
			public bool IsEditing { get; set; }
			public Group Group { get; set; }
		}
	}
}
