using Xamarin.Forms;

namespace HRMSApp.Assets.Controls
{
    /// <summary>
    /// The login entry; it adds nothing to Entry.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
