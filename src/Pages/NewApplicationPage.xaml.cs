/*
 * Builds the leave application page and gives its leave balance list a template made in code. Each
 * balance item shows as six star-sized columns of labels bound to one row's fields, with a thin
 * silver line beneath it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using HRMSApp.Assets.Controls;
using HRMSApp.Models;
using HRMSApp.Pages.Base;
using HRMSApp.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    public partial class NewApplicationPage : CustomPage
    {
        public NewApplicationPage()
        {
            // InitializeComponent sets MemberLeavesList, so it must run before the template is
            // attached.
            InitializeComponent();
            // The template is private and static, out of reach of x:Static in the XAML, so the
            // balance list gets it here.
            BindableLayout.SetItemTemplate(MemberLeavesList, LeaveBalanceTemplate);
        }

        #region LEAVE BALANCE TEMPLATE
        /// <summary>
        /// Each read of this property creates a new DataTemplate, and its factory builds a fresh
        /// view for every item.
        /// </summary>
        private static DataTemplate LeaveBalanceTemplate => new DataTemplate( () =>
        {
            var grid = new Grid
            {
                Padding = new Thickness( 10, 5, 10, 5 ),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow( grid, 0 );

            // With 1.5 plus five 1-star columns, 6.5 stars in all, the leave type gets about 23%
            // of the width and each number about 15%.
            grid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 1.5, GridUnitType.Star ) } );
            for ( int column = 1; column < 6; column++ )
                grid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 1, GridUnitType.Star ) } );

            // The binding paths line up with the column index, so the order must match the header
            // labels in NewApplicationPage.xaml.
            var paths = new[] { "LeaveType", "CurrentBalance", "AllreadyApplied", "AvailableBalance", "ApplyingFor", "ClosingBalance" };
            for ( int column = 0; column < paths.Length; column++ )
            {
                var label = new Label();
                Grid.SetColumn( label, column );
                label.SetBinding( Label.TextProperty, paths[column] );
                // A dynamic resource looks the style up at runtime, so later changes to it still
                // reach these labels.
                label.SetDynamicResource( VisualElement.StyleProperty, "LeaveDarkBlueLabel" );
                grid.Children.Add( label );
            }

            // Zero spacing keeps the divider directly under the grid.
            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add( grid );
            layout.Children.Add( new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.FillAndExpand
            } );
            return layout;
        } );
        #endregion
    }
}
