using System;
using System.IO;
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    public partial class PaySlipPage 
    {
        /// <summary>
        /// The markup of PaySlipPage.xaml, kept out of the XAML build and embedded as is (see
        /// HRMSApp.csproj).
        /// </summary>
        private static readonly Lazy<string> EarningsRowXaml = new Lazy<string>(() =>
        {
            using (var reader = new StreamReader(typeof(PaySlipPage).Assembly.GetManifestResourceStream("HRMSApp.Pages.PaySlipPage.EarningsRow")))
            {
                return reader.ReadToEnd();
            }
        });

        private sealed class EarningsTemplateLoader
        {
            /// <summary>
            /// Row layout, bindings (key, rate, value) and divider styles come from PaySlipPage.xaml;
            /// the BindingContext supplies them. Each call loads the markup anew, so rows never
            /// share views.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var markupPage = new CustomPage().LoadFromXaml(EarningsRowXaml.Value);
                var row = markupPage.Content;
                markupPage.Content = null;
                return row;
            }
        }
    }
}
