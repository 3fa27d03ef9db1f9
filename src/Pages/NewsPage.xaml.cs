/*
 * Defines a page on top of CustomPage whose only code builds its declared layout.
 */
namespace HRMSApp.Pages {
    using System.Diagnostics.CodeAnalysis;
    using Autofac;
    using Base;
    using Services;
    using ViewModels;

    [ExcludeFromCodeCoverage]
    public partial class NewsPage : CustomPage {
        public NewsPage() {
            // Loads the page's markup-defined controls.
            InitializeComponent();
        }
    }
}
