using System.Collections.Generic;
using System.Linq;
using HRMSApp.ViewModels.Base;

namespace HRMSApp.Assets.Validations
{
    /// <summary>
    /// A bindable value with its rules. IsValid stays true until Validate runs, so no error shows
    /// before the first check.
    /// </summary>
    public class ValidatableObject<T> : AbstractNpcObject
    {
        private T _value;
        private List<string> _errors = new List<string>();
        private bool _isValid = true;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();
        public T Value { get => _value; set { _value = value; OnPropertyChanged(nameof(Value)); } }
        public List<string> Errors { get => _errors; set { _errors = value; OnPropertyChanged(nameof(Errors)); } }
        public bool IsValid { get => _isValid; set { _isValid = value; OnPropertyChanged(nameof(IsValid)); } }

        /// <summary>
        /// Runs every rule on Value; Errors gets the messages of those that fail.
        /// </summary>
        public bool Validate()
        {
            Errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            IsValid = !Errors.Any();
            return IsValid;
        }
    }
}
