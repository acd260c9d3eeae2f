/*
 * Hosts one admin operation screen. Prepare asks the factory for the component that matches the
 * requested action and takes that component's view name. Initialize hands the target entity to the
 * component so it can build its items. SubmitCommand runs the component's submit and closes the
 * screen only when that submit reports success. Prepare must run before Initialize, ViewDestroy or
 * a submit, because all three use the component it creates.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Admin.Components;
using RenvaRex.Core.ViewModels.Admin.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Admin
{
    public class AdminViewModel : BaseViewModel, IMvxViewModel<AdminViewModel.Parameters>
    {
        private IAdminViewModelComponentFactory _adminViewModelComponentFactory;
        private Parameters _parameters;

        public IAdminViewModelComponent AdminViewModelComponent { get; private set; }
        public IMvxAsyncCommand SubmitCommand { get; private set; }

        public AdminViewModel(IAdminViewModelComponentFactory adminViewModelComponentFactory, ICoreServices coreServices) : base(coreServices)
        {
            _adminViewModelComponentFactory = adminViewModelComponentFactory;

            SubmitCommand = new FAMvxAsyncCommand(Submit);
        }

        /// <summary>
        /// Stores the parameters because Initialize needs Entity later, while only Action is used
        /// to choose the component.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            AdminViewModelComponent = _adminViewModelComponentFactory.Create(_parameters.Action);

            ViewName = AdminViewModelComponent.ViewName;
        }

        public override Task Initialize()
        {
            return ExecuteProtected(() =>
            {
                AdminViewModelComponent.Initialize(_parameters.Entity);
                return base.Initialize();
            });
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ExecuteProtected(() =>
            {
                AdminViewModelComponent.ViewDestroy();

                base.ViewDestroy(viewFinishing);
            });
        }

        /// <summary>
        /// A false result from the component keeps the screen open so the user can try again. That
        /// covers invalid input, a declined confirmation and a handled error.
        /// </summary>
        private Task Submit()
        {
            return ExecuteProtected(async () =>
            {
                if (await AdminViewModelComponent.Submit())
                {
                    await NavigationService.Close(this, CancellationToken.None);
                }
            });
        }

        public class Parameters
        {
            public IId Entity { get; set; }
            public AdminAction Action { get; set; }
        }
    }
}
