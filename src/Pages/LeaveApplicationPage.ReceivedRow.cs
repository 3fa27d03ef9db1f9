/*
 * Builds the visual row for one received leave application: a four-column grid showing the
 * application date, leave type and day count, plus a button that opens the application, with a
 * thin divider underneath. Label text and the button parameter come from the row's bound item,
 * while the button's command comes from the list view's own binding context.
 */
using HRMSApp.Pages.Base;
using Xamarin.Forms;

namespace HRMSApp.Pages
{
    public partial class LeaveApplicationPage : CustomPage
    {
        /// <summary>
        /// Creates a new, separate set of views on each call and returns the outer stack layout,
        /// typed as object.
        /// </summary>
        private object CreateAppliReceivedItemView()
        {
            var dateLabel = new Label { VerticalOptions = LayoutOptions.CenterAndExpand };
            // Formats the bound date as day-month-year with two-digit day and month and a
            // four-digit year.
            dateLabel.SetBinding(Label.TextProperty, "LeaveAppDate", stringFormat: "{0:dd-MM-yyyy}");
            dateLabel.SetDynamicResource(VisualElement.StyleProperty, "BlackBoldLabel");
            dateLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize14");

            var leaveTypeLabel = new Label { VerticalOptions = LayoutOptions.CenterAndExpand };
            leaveTypeLabel.SetBinding(Label.TextProperty, "LeaveType");
            leaveTypeLabel.SetDynamicResource(VisualElement.StyleProperty, "BlackBoldLabel");
            leaveTypeLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize14");

            var daysLabel = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            daysLabel.SetBinding(Label.TextProperty, "Days");
            daysLabel.SetDynamicResource(VisualElement.StyleProperty, "BlackBoldLabel");
            daysLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize14");

            var viewButton = new ImageButton { HeightRequest = 30, WidthRequest = 30, HorizontalOptions = LayoutOptions.Center, Source = "ViewRequest", VerticalOptions = LayoutOptions.CenterAndExpand };
            // The row's binding context is the item, so the command is read from the list view's
            // binding context instead; MyAppliListView must already be assigned when this runs.
            viewButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ViewApplicationCommand", source: MyAppliListView));
            // Passes the whole bound item as the command parameter.
            viewButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));

            // Star widths split the space 2:1:1:1; at 400 wide minus 10 padding each side, 380
            // gives 152, 76, 76 and 76.
            var rowGrid = new Grid()
            {
                Padding = 10,
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    },
                Children =
                {
                    { dateLabel, 0, 0 },
                    { leaveTypeLabel, 1, 0 },
                    { daysLabel, 2, 0 },
                    { viewButton, 3, 0 },
                }
            };
            var divider = new BoxView { Margin = new Thickness(0, 0, 0, 0), HeightRequest = 1 };
            Grid.SetRow(divider, 1);
            // The 1-unit-high box only shows as a line once the referenced style gives it a
            // colour.
            divider.SetDynamicResource(VisualElement.StyleProperty, "PaySlipBorder");

            var rowLayout = new StackLayout
            {
                Children = {
                        rowGrid,
                        divider,
                    },
            };
            return rowLayout;
        }
    }
}
