namespace HRMSApp.Assets.Validations
{
    /// <summary>
    /// Fails for null and for a value whose text is empty.
    /// </summary>
    public class IsNotNullOrEmptyValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null && !string.IsNullOrEmpty(value.ToString());
        }
    }
}
