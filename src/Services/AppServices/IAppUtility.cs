namespace HRMSApp.Services.AppServices
{
    /// <summary>
    /// Device helpers handed to view models through their constructor. No view model calls one
    /// yet, so it has no members.
    /// </summary>
    public interface IAppUtility
    {
    }

    public class AppUtility : IAppUtility
    {
    }
}
