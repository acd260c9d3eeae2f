/*
 * Lets the user pick which of five post kinds a group accepts, writing into the Group object
 * passed in Prepare so the caller sees the change without a returned result. Prepare loads the
 * group's flags into five booleans. Each property setter rebuilds the group's AllowedPostTypes
 * from all five, reloads them from the group and refreshes every binding. No choice, or all five,
 * is stored as AllowedPostTypes.All, and a stored None is shown as all five checked.
 */
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Groups
{
	public class GroupAllowedPostTypesViewModel : BaseViewModel,
		MvvmCross.ViewModels.IMvxViewModel<GroupAllowedPostTypesViewModel.Parameters>
	{
		/// <summary>
		/// Shared with the caller that passed it in Prepare; every toggle writes to it at once.
		/// </summary>
		private Group _group;

		private bool _allowCatches;
		private bool _allowPhotos;
		private bool _allowFishingSpots;
		private bool _allowReports;
		private bool _allowShares;
		public bool AllowCatches
		{
			get => _allowCatches;
			set
			{
				_allowCatches = value;
				// Order matters: the new flag goes into the group first, then the fields are
				// reloaded from the group so they match what was stored after the None-or-all
				// rule, and only then are bindings refreshed.
				UpdateGroup();
				ReadPropriesFromGroup();
				RaiseAllPropertiesChanged();
			}
		}
		public bool AllowPhotos
		{
			get => _allowPhotos;
			set
			{
				_allowPhotos = value;
				UpdateGroup();
				ReadPropriesFromGroup();
				RaiseAllPropertiesChanged();
			}
		}
		public bool AllowFishingSpots
		{
			get => _allowFishingSpots;
			set
			{
				_allowFishingSpots = value;
				UpdateGroup();
				ReadPropriesFromGroup();
				RaiseAllPropertiesChanged();
			}
		}
		public bool AllowReports
		{
			get => _allowReports;
			set
			{
				_allowReports = value;
				UpdateGroup();
				ReadPropriesFromGroup();
				RaiseAllPropertiesChanged();
			}
		}
		public virtual bool AllowShares
        {
			get => _allowShares;
			set
			{
				_allowShares = value;
				UpdateGroup();
				ReadPropriesFromGroup();
				RaiseAllPropertiesChanged();
			}
		}

		public GroupAllowedPostTypesViewModel(ICoreServices coreServices)
			: base(coreServices)
		{
			ViewName = "Allowed Post Types";
		}

		private void UpdateGroup()
		{
			var sum = (AllowedPostTypes)(
				   (_allowCatches ? (int)AllowedPostTypes.Catch : 0)
				 | (_allowPhotos ? (int)AllowedPostTypes.GenericPost : 0)
				 | (_allowFishingSpots ? (int)AllowedPostTypes.Location : 0)
				 | (_allowReports ? (int)AllowedPostTypes.Report : 0)
				 | (_allowShares ? (int)AllowedPostTypes.PostShare : 0));

			// Both extremes collapse to All: for example, clearing the last remaining checkbox
			// gives None, which is stored as All rather than leaving the group accepting nothing.
			if (sum == GetAllPostsEnumSum() || sum == AllowedPostTypes.None)
			{
				sum = AllowedPostTypes.All;
			}

			_group.AllowedPostTypes = sum;
		}

		public void Prepare(Parameters parameter)
		{
			_group = parameter?.Group;

			// Needs a parameter that carries a group, since this reads _group without a null
			// check.
			ReadPropriesFromGroup();
		}

		private void ReadPropriesFromGroup()
		{
			var groupPostType = _group.AllowedPostTypes;

			// None is read as every kind allowed, which matches UpdateGroup, since it never stores
			// None.
			if (groupPostType == AllowedPostTypes.None)
			{
				groupPostType = GetAllPostsEnumSum();
			}

			_allowCatches = (groupPostType & AllowedPostTypes.Catch) == AllowedPostTypes.Catch;
			_allowFishingSpots = (groupPostType & AllowedPostTypes.Location) == AllowedPostTypes.Location;
			_allowPhotos = (groupPostType & AllowedPostTypes.GenericPost) == AllowedPostTypes.GenericPost;
			_allowReports = (groupPostType & AllowedPostTypes.Report) == AllowedPostTypes.Report;
			_allowShares = (groupPostType & AllowedPostTypes.PostShare) == AllowedPostTypes.PostShare;
		}

		private AllowedPostTypes GetAllPostsEnumSum()
		{
			return AllowedPostTypes.Catch
				 | AllowedPostTypes.GenericPost
				 | AllowedPostTypes.Location
				 | AllowedPostTypes.Report
				 | AllowedPostTypes.PostShare;
		}

		public class Parameters
		{
			public Group Group { get; set; }
		}
	}
}
