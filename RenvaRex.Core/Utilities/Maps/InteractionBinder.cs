using System;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// A binding target that calls an action each time the bound interaction is raised.
    /// </summary>
    public class InteractionBinder
    {
        private readonly Action _action;
        private IMvxInteraction _interaction;

        public InteractionBinder(Action action)
        {
            _action = action;
        }

        /// <summary>
        /// Setting a new interaction stops listening to the previous one.
        /// </summary>
        public IMvxInteraction Interaction
        {
            get => _interaction;
            set
            {
                if (_interaction != null)
                    _interaction.Requested -= OnRequested;

                _interaction = value;

                if (_interaction != null)
                    _interaction.Requested += OnRequested;
            }
        }

        private void OnRequested(object sender, EventArgs e)
        {
            _action?.Invoke();
        }
    }
}
