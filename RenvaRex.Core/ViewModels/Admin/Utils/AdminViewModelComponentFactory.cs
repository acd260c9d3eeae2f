/*
 * Turns an AdminAction into the component that supplies an admin screen's rows, error texts and
 * service call, passing each new component the four services held since construction.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Admin;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Admin.Components;

namespace RenvaRex.Core.ViewModels.Admin.Utils
{
    /// <summary>
    /// Maps each AdminAction to its component. All components share the same injected services.
    /// </summary>
    public class AdminViewModelComponentFactory : IAdminViewModelComponentFactory
    {
        /// <summary>
        /// Each Create call builds a new component, so components share these services but no
        /// per-screen state such as items or cancellation sources.
        /// </summary>
        private IUserInteraction _userInteraction;
        private ICommonPickers _commonPickers;
        private IAdminService _adminService;
        private ILog _log;

        public AdminViewModelComponentFactory(IUserInteraction userInteraction, ICommonPickers commonPickers, IAdminService adminService, ILog log)
        {
            _userInteraction = userInteraction;
            _commonPickers = commonPickers;
            _adminService = adminService;
            _log = log;
        }

        /// <summary>
        /// Used by AdminViewModel.Prepare, whose screen title comes from the returned component;
        /// for example, SuspendUser yields a form with Duration and Reason rows.
        /// </summary>
        public IAdminViewModelComponent Create(AdminAction action)
        {
            if(action == AdminAction.StaffPick)
            {
                // Of the three actions built here, only staff pick submits without a confirmation
                // prompt.
                return new StaffPickAdminViewModelComponent(_userInteraction, _commonPickers, _adminService, _log);
            }
            else if(action == AdminAction.SuspendUser)
            {
                return new SuspendAdminViewModelComponent(_userInteraction, _commonPickers, _adminService, _log);
            }
            else if(action == AdminAction.TerminateUser)
            {
                return new TerminateAdminViewModelComponent(_userInteraction, _commonPickers, _adminService, _log);
            }
            else
            {
                // Any other value, including a newly added action, fails here during Prepare
                // instead of opening an empty form.
                throw new ArgumentException($"Action {action} is not valid");
            }
        }
    }
}
