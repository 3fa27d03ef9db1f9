/*
 * Code-behind for a XAML page built on CustomPage; it keeps no state and only loads its compiled
 * XAML when constructed.
 */
using DLToolkit.Forms.Controls;
using HRMSApp.Assets.Converters;
using HRMSApp.Pages.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuideLinesPage : CustomPage
    {

        #region Properties

        #endregion

        #region Constructor
        public GuideLinesPage()
        {
            // Creates the controls declared in the page's XAML markup; without this call the page
            // has no content.
            InitializeComponent();
        }


        #endregion
    }
}
