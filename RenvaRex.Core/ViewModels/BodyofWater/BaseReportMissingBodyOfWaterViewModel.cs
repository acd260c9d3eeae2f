/*
 * Collects a name, notes, a land access choice and a map point for reporting an unlisted body of
 * water, and turns them into a report model once validation passes. Subclasses supply the display
 * texts, the location-change flow and the actual submission through abstract members.
 * ReportCommand runs ValidateAndReportAsync, which calls the overridable Validate and then the
 * abstract ReportAsync. The two land-access commands only flip IsLandAccessPublic, which starts as
 * public.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.CustomMvx.ViewModels;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
    public abstract class BaseReportMissingBodyOfWaterViewModel : BaseViewModel
    {
        protected readonly IAdminLogService _adminLogService;
        /// <summary>
        /// Starts as true, so a report is marked public unless SetAsPrivateCommand runs.
        /// </summary>
        private bool _isPublic = true;
        private string _name;
        private string _notes;
        /// <summary>
        /// Protected so subclasses can read the raw point; writes should go through MapLocation so
        /// bindings get the change notification.
        /// </summary>
        protected Point _mapLocation;

        public abstract string MainActionTitle { get; }
        public abstract string TapToUpdateLocationText { get; }
        public abstract string InstructionsText { get; }

        protected BaseReportMissingBodyOfWaterViewModel(ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IAdminLogService adminLogService)
            : base(coreServices)
        {
            _adminLogService = adminLogService;

            // Raised by Validate when the name is blank, so the view can react, for example by
            // moving focus.
            FocusOnDescription = mvxHelper.CreateInteraction();

            ChangeLocationCommand = new FAMvxAsyncCommand(ChangeLocationAsync);
            ReportCommand = new FAMvxAsyncCommand(ValidateAndReportAsync);
            SetAsPrivateCommand = new FAMvxCommand(() => { IsLandAccessPublic = false; });
            SetAsPublicCommand = new FAMvxCommand(() => { IsLandAccessPublic = true; });
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            ViewName = Strings.ReportUnlabeledWater;
        }

        public virtual string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        public bool IsLandAccessPublic
        {
            get => _isPublic;
            set => SetProperty(ref _isPublic, value);
        }

        public Point MapLocation
        {
            get => _mapLocation;
            set => SetProperty(ref _mapLocation, value);
        }

        public IMvxAsyncCommand ReportCommand { get; }
        /// <summary>
        /// Left unset here; subclasses assign it, for example to ReportCommand.
        /// </summary>
        public IMvxAsyncCommand MainCommand { get; protected set; }
        public IMvxAsyncCommand ChangeLocationCommand { get; }
        public IMvxCommand SetAsPrivateCommand { get; }
        public IMvxCommand SetAsPublicCommand { get; }
        public ITMvxInteraction FocusOnDescription { get; }

        protected abstract Task ReportAsync(AddMissingBodyOfWaterModel model);
        protected abstract Task ChangeLocationAsync();

        /// <summary>
        /// The only rule here is that the name holds non-whitespace text; on failure it raises
        /// FocusOnDescription, shows a short alert and returns false. Overrides call this first and
        /// add their own checks.
        /// </summary>
        protected virtual async Task<bool> Validate()
        {
            if (string.IsNullOrWhiteSpace(_name))
            {
                FocusOnDescription.Raise();
                
                UserInteraction.LowPriorityAlert(Strings.MissingBodyOfWaterName,
                    AlertLength.Short);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns quietly when validation fails, since Validate already shows its own feedback.
        /// Each call builds a model with a fresh GUID string as Id, so repeated submissions get
        /// distinct ids.
        /// </summary>
        protected async Task ValidateAndReportAsync()
        {
            if (!await Validate())
                return;

            var model = new AddMissingBodyOfWaterModel
            {
                Id = Guid.NewGuid().ToString(),
                WaterName = _name,
                Location = _mapLocation,
                UserNotes = _notes,
                LandAccessType = _isPublic
                    ? LandAccessType.Public
                    : LandAccessType.Private,
            };

            await ReportAsync(model);
        }
    }
}
