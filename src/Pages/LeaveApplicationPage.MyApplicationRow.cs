/*
 * Builds the template view for one row of the user's own leave applications list. Three labels
 * show the application's date, leave type and day count from the row item. Two image buttons take
 * their commands from the list view's binding context rather than the row's, and pass the row item
 * as the parameter. The grid is wrapped in a StackLayout with a thin separator under it.
 */
using HRMSApp.Pages.Base;
using Xamarin.Forms;

namespace HRMSApp.Pages
{
    public partial class LeaveApplicationPage : CustomPage
    {
        /// <summary>
        /// Each call returns a fresh view tree, so every row gets its own controls. The bindings
        /// resolve against the item the list assigns as BindingContext.
        /// </summary>
        private View CreateMyAppliItemView()
        {



                var grid = new Grid { Padding = new Thickness(10), VerticalOptions = LayoutOptions.Start };
                var stackLayout = new StackLayout();
                // Star widths split the row 2:1:1:0.5:0.5 out of 5 units. The date gets 40
                // percent, type and days 20 percent each, and each icon column 10 percent.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });


                var dateLabel = new Label();
                dateLabel.SetValue(Grid.ColumnProperty, 0);
                // The binding formats the date value as two-digit day, two-digit month and
                // four-digit year, joined by hyphens.
                dateLabel.SetBinding(Label.TextProperty, new Binding(path: "LeaveAppDate", stringFormat: "{0:dd-MM-yyyy}"));
                dateLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                // A dynamic resource is looked up by key at runtime and follows later changes to
                // that resource. A static value would not.
                dateLabel.SetDynamicResource(StyleProperty, "BlackBoldLabel");
                dateLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
                grid.Children.Add(dateLabel);



                var leaveType = new Label();
                leaveType.SetValue(Grid.ColumnProperty, 1);
                leaveType.SetBinding(Label.TextProperty, new Binding("LeaveType"));
                leaveType.VerticalOptions = LayoutOptions.CenterAndExpand;
                leaveType.SetDynamicResource(StyleProperty, "BlackBoldLabel");
                leaveType.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
                grid.Children.Add(leaveType);

                var daysLabel = new Label();
                daysLabel.SetValue(Grid.ColumnProperty, 2);
                daysLabel.SetBinding(Label.TextProperty, new Binding("Days"));
                daysLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                daysLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                daysLabel.SetDynamicResource(StyleProperty, "BlackBoldLabel");
                daysLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
                grid.Children.Add(daysLabel);



                var viewrequest = new ImageButton();
                viewrequest.SetValue(Grid.ColumnProperty, 3);
                viewrequest.Source = ImageSource.FromFile("ViewRequest");
                // The source is set to MyAppliListView because the row's own BindingContext is the
                // leave item. The command lives on the list's context.
                viewrequest.SetBinding(ImageButton.CommandProperty, new Binding(path: "BindingContext.ViewApplicationCommand", source: MyAppliListView));
                // The "." path passes the whole row item as the command parameter, so the command
                // knows which application was tapped.
                viewrequest.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                viewrequest.HeightRequest = 30;
                viewrequest.WidthRequest = 30;
                viewrequest.HorizontalOptions = LayoutOptions.Center;
                viewrequest.VerticalOptions = LayoutOptions.CenterAndExpand;
                grid.Children.Add(viewrequest);


                var cancel = new ImageButton();
                cancel.SetValue(Grid.ColumnProperty, 4);
                cancel.Source = ImageSource.FromFile("CancelRequest");
                cancel.SetBinding(ImageButton.CommandProperty, new Binding(path: "BindingContext.CancelApplicationCommand", source: MyAppliListView));
                cancel.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                // Visibility comes from one flag on the list's context, not from the item. Cancel
                // buttons on every row show or hide together.
                cancel.SetBinding(IsVisibleProperty, new Binding(path: "BindingContext.ShowMyApplicationCancelBtn", source: MyAppliListView));
                cancel.HeightRequest = 30;
                cancel.WidthRequest = 30;
                cancel.HorizontalOptions = LayoutOptions.Center;
                cancel.VerticalOptions = LayoutOptions.CenterAndExpand;
                grid.Children.Add(cancel);




                stackLayout.Children.Add(grid);
                var horizontalLine1 = new BoxView
                {
                    HeightRequest = 1
                };
                horizontalLine1.SetValue(Grid.RowProperty, 1);
                // The separator is a 1-unit-high BoxView whose look comes from the named style
                // resource.
                horizontalLine1.SetDynamicResource(StyleProperty, "PaySlipBorder");
                stackLayout.Children.Add(horizontalLine1);



                // The stack holds the grid first and the separator second, so the line sits under
                // each row.
                return stackLayout;
        }


    }
}
