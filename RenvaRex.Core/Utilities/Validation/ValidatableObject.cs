/*
 * Wraps a bindable value with a list of rules, its current error messages and an IsValid flag,
 * raising property-change notifications for each of them. Setting Value can run the rules at once,
 * and Validate refreshes Errors and IsValid. ValidateAndGetLongErrors runs the same rules but only
 * returns the long messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities.Validation
{
    public class ValidatableObject<T> : MvxNotifyPropertyChanged, IValidity
    {
        readonly bool _validateOnValueChange;
        readonly Action<T> _onValueChanged;

        public ValidatableObject(
            bool validateOnValueChange = false,
            Action<T> onValueChanged = null
        )
        {
            _validateOnValueChange = validateOnValueChange;
            _onValueChanged = onValueChanged;
        }
        
        T _value;
        public T Value
        {
            get => _value;
            set
            {
                // Validation runs before the change notification, so listeners of Value already
                // see the new IsValid and Errors; the change callback runs last.
                _value = value;
                if (_validateOnValueChange)
                {
                    Validate();
                }
                RaisePropertyChanged(() => Value);
                _onValueChanged?.Invoke(value);
            }
        }

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        List<string> _errors = new List<string>();
        
        bool _isValid = true;
        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }

        public List<string> Errors
        {
            get => _errors;
            set
            {
                _errors = value;
                RaisePropertyChanged(() => Errors);
                RaisePropertyChanged(() => ErrorsPlain);
            }
        }

        public string ErrorsPlain => string.Join("\n", Errors);

        public bool Validate()
        {
            // Empties the old list in place before replacing it, so code holding the previous list
            // sees it empty.
            Errors.Clear();
            
            var errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage);

            Errors = errors.ToList();
            
            IsValid = !Errors.Any();

            return IsValid;
        }

        /// <summary>
        /// Does not update Errors or IsValid; the messages are returned to the caller only.
        /// </summary>
        public bool ValidateAndGetLongErrors(out IEnumerable<string> errors)
        {
            errors = Validations.Where(v => !v.Check(Value)).Select(v => v.LongValidationMessage).ToList();

            return !errors.Any();
        }

        /// <summary>
        /// Returns this, so rules can be chained when the object is created.
        /// </summary>
        public ValidatableObject<T> AddRule(IValidationRule<T> validationRule)
        {
            Validations.Add(validationRule);
            return this;
        }
    }
}
