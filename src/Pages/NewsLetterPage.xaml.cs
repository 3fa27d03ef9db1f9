/*
 * Code-behind for a XAML page built on CustomPage, with XAML compiled at build time; construction
 * only loads its markup.
 */
#region Using Directives

using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


#endregion

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsLetterPage : CustomPage
    {
        #region Constructor

        public NewsLetterPage()
        {
            // Builds the controls declared in the paired XAML, so any code added here must come
            // after this call.
            InitializeComponent();
        }

        #endregion
    }
}
