/*
 * Builds, in code, the row template for the list of received miss-punch applications. Each row is
 * a padded five-column grid holding four bound labels and a view button, stacked above a thin
 * separator. The root field must be set before LoadDataTemplate runs, because the button's command
 * binding reads the page's list view through it. Every label comes from CreateLabel, which sets
 * its column, binding and shared styles.
 */
using HRMSApp.Models;
using HRMSApp.Pages.Base;
using HRMSApp.Services;
using HRMSApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    public partial class MissPunchApplicationPage : CustomPage
    {

        private sealed partial class AppliReceivedTemplateLoader
        {
            /// <summary>
            /// Owning page; it must be assigned before LoadDataTemplate is called, since the view
            /// button's binding dereferences it.
            /// </summary>
            internal MissPunchApplicationPage root;

            internal object LoadDataTemplate()
            {
                var itemLayout = new StackLayout();

                var itemGrid = new Grid
                {
                    Padding = new Thickness(10d),
                    VerticalOptions = LayoutOptions.Start
                };
                // Star widths 2:2:1:1:1.8 split the row proportionally; out of 7.8 shares, each
                // date column gets about 26% of the width.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.8, GridUnitType.Star) });

                var applicationDateLabel = CreateLabel(0, "ApplicationDate", "{0:dd-MM-yyyy}");
                itemGrid.Children.Add(applicationDateLabel);

                var missPunchDateLabel = CreateLabel(1, "MissPunchDate", "{0:dd-MM-yyyy}");
                itemGrid.Children.Add(missPunchDateLabel);

                var timeInLabel = CreateLabel(2, "TimeIn", null);
                itemGrid.Children.Add(timeInLabel);

                var timeOutLabel = CreateLabel(3, "TimeOut", null);
                // Only the time-out label fills and centres within its column; the other labels
                // keep the default horizontal layout.
                timeOutLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                itemGrid.Children.Add(timeOutLabel);

                var viewButton = new ImageButton
                {
                    Source = "ViewRequest",
                    HeightRequest = 30d,
                    WidthRequest = 30d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(viewButton, 4);
                // The command comes from the list view's BindingContext rather than the row's,
                // because each row's context is its own application item.
                viewButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ViewApplicationCommand", source: root.AppliReceivedListView));
                // "." passes the row's item itself to the command.
                viewButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                itemGrid.Children.Add(viewButton);

                itemLayout.Children.Add(itemGrid);

                // Added after the grid so it draws beneath each row; its look comes from the
                // PaySlipBorder resource.
                var borderLine = new BoxView { HeightRequest = 1d };
                Grid.SetRow(borderLine, 1);
                borderLine.SetDynamicResource(VisualElement.StyleProperty, "PaySlipBorder");
                itemLayout.Children.Add(borderLine);

                return itemLayout;
            }

            /// <summary>
            /// A null stringFormat shows the bound value's plain text; dynamic resources let style
            /// and font size follow later resource changes.
            /// </summary>
            private static Label CreateLabel(int column, string path, string stringFormat)
            {
                var label = new Label { VerticalOptions = LayoutOptions.CenterAndExpand };
                Grid.SetColumn(label, column);
                label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
                label.SetDynamicResource(VisualElement.StyleProperty, "BlackBoldLabel");
                label.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
                return label;
            }

        }
    }
}
