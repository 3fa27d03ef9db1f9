namespace HRMSApp.Assets.Validations
{
    /// <summary>
    /// One check on a value, with the message shown when it fails.
    /// </summary>
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        bool Check(T value);
    }
}
