using DLToolkit.Forms.Controls;
using HRMSApp.Pages.Base;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamForms.Controls;

namespace HRMSApp.Pages
{
    public partial class MissPunchApplicationPage : CustomPage
    {
    }
}
