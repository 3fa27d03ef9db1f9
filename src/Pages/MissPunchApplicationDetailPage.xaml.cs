/*
 * Code-behind for a XAML page compiled at build time, deriving from CustomPage and adding no
 * behaviour beyond loading its markup.
 */
using System;
using Acr.UserDialogs;
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MissPunchApplicationDetailPage : CustomPage
    {
        #region Constructors

        public MissPunchApplicationDetailPage()
        {
            // Builds the XAML-declared view tree, so its named elements are null until this call
            // runs.
            InitializeComponent();
        }
        #endregion
        
    }
}
