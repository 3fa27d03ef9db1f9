/*
 * Builds the row template for the list of the user's own miss-punch applications. LoadDataTemplate
 * returns a DataTemplate whose factory lays out a five-column grid of bound labels and a view
 * button, stacked above a one-unit-high border. CreateCellLabel gives the four text cells the same
 * column placement, text binding and dynamic styles. The nested loader asks its root page for a
 * fresh template and creates one row from it, so root must be set before it is used.
 */
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    public partial class MissPunchApplicationPage : CustomPage
    {
        /// <summary>
        /// Row factory for the my-applications list; each call builds the row of LoadDataTemplate
        /// below.
        /// </summary>
        private sealed class MyAppliTemplateLoader
        {
            /// <summary>
            /// Page whose LoadDataTemplate builds the row; if left null, the call below throws a
            /// NullReferenceException.
            /// </summary>
            internal MissPunchApplicationPage root;

            internal object LoadDataTemplate()
            {
                // Each call makes a new DataTemplate and runs its factory once, so every call
                // returns a separate view tree.
                return root.LoadDataTemplate().CreateContent();
            }
        }

        DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                // Star widths 2, 2, 1, 1 and 1.8 sum to 7.8, so each date column gets 2/7.8, about
                // 26% of the width inside the padding.
                Grid rowGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            Width = new GridLength(2, GridUnitType.Star)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(2, GridUnitType.Star)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Star)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Star)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1.8, GridUnitType.Star)
                        }
                    },
                    Padding = new Thickness(10, 10, 10, 10),
                    VerticalOptions = LayoutOptions.Start
                };

                // The format pattern shows day, month and four-digit year separated by hyphens.
                Label applicationDateLabel = CreateCellLabel(0, new Binding("ApplicationDate", stringFormat: "{0:dd-MM-yyyy}"));
                rowGrid.Children.Add(applicationDateLabel);

                Label missPunchDateLabel = CreateCellLabel(1, new Binding("MissPunchDate", stringFormat: "{0:dd-MM-yyyy}"));
                rowGrid.Children.Add(missPunchDateLabel);

                Label timeInLabel = CreateCellLabel(2, new Binding("TimeIn"));
                rowGrid.Children.Add(timeInLabel);

                Label timeOutLabel = CreateCellLabel(3, new Binding("TimeOut"));
                // Only the time-out cell is centered horizontally and expands; the other cells
                // keep the default horizontal options.
                timeOutLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                rowGrid.Children.Add(timeOutLabel);

                ImageButton viewButton = new ImageButton
                {
                    Source = ImageSource.FromFile("ViewRequest"),
                    HeightRequest = 30,
                    WidthRequest = 30,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(viewButton, 4);
                // The row's BindingContext is the list item, so the command is looked up on the
                // list view's BindingContext instead.
                viewButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.ViewApplicationCommand", source: MyAppliListView));
                // Passes the row's item as the parameter, so the command knows which application
                // to show.
                viewButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
                rowGrid.Children.Add(viewButton);

                BoxView borderView = new BoxView
                {
                    HeightRequest = 1
                };
                Grid.SetRow(borderView, 1);
                // Style comes from a dynamic resource, so it follows changes to the resource
                // dictionary at runtime.
                borderView.SetDynamicResource(VisualElement.StyleProperty, "PaySlipBorder");

                // Stacking puts the border under the grid as a separator between rows.
                var rowLayout = new StackLayout
                {
                    Children = { rowGrid, borderView }
                };
                return rowLayout;
            });
        }

        /// <summary>
        /// The label goes in row 0 of the given column. Its font size is set as a local value after
        /// the style, so it overrides any font size the style sets.
        /// </summary>
        Label CreateCellLabel(int column, BindingBase textBinding)
        {
            Label label = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, textBinding);
            label.SetDynamicResource(VisualElement.StyleProperty, "BlackBoldLabel");
            label.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
            return label;
        }
    }
}
