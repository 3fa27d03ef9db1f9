/*
 * Builds the visual tree for one row of a leave-balance list: a six-column grid of labels bound to
 * the row's data, followed by a thin silver divider. LoadDataTemplate assembles the layout and
 * calls CreateBalanceLabel once per column, which places, binds and styles each label.
 */
using Xamarin.Forms;

namespace HRMSApp.Pages
{
    public partial class NewMissPunchApplicationPage : HRMSApp.Pages.Base.CustomPage
    {
        private sealed partial class LeaveBalanceRowTemplate
        {
            internal object LoadDataTemplate()
            {
                var balanceGrid = new Grid
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start,
                    ColumnDefinitions = {
                        new ColumnDefinition
                        {
                            // Star widths share space in proportion, so the columns total 6.5
                            // stars: the first gets 1.5/6.5, about 23% of the width, and each
                            // other column about 15%.
                            Width = new GridLength(1.5, GridUnitType.Star)
                        },
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        },
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        },
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        },
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        },
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        },
                    },
                    Children = {
                        CreateBalanceLabel("LeaveType", 0),
                        CreateBalanceLabel("CurrentBalance", 1),
                        CreateBalanceLabel("AllreadyApplied", 2),
                        CreateBalanceLabel("AvailableBalance", 3),
                        CreateBalanceLabel("ApplyingFor", 4),
                        CreateBalanceLabel("ClosingBalance", 5),
                    }
                };
                // Grid.Row only takes effect when the parent is a Grid; the StackLayout below
                // simply stacks its children in order.
                Grid.SetRow(balanceGrid, 0);

                // Spacing of zero keeps the divider directly under the grid with no gap.
                return new StackLayout
                {
                    Spacing = 0,
                    Children = {
                        balanceGrid,
                        new BoxView {
                            HeightRequest = 1,
                            BackgroundColor = Color.Silver,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        }
                    }
                };
            }

            static Label CreateBalanceLabel(string path, int column)
            {
                var label = new Label();
                Grid.SetColumn(label, column);
                // The path is resolved against the row's BindingContext, so each label shows the
                // property of that name on the bound item.
                label.SetBinding(Label.TextProperty, path);
                // A dynamic resource is looked up through the element's resource dictionaries and
                // reapplied if that resource is later replaced.
                label.SetDynamicResource(VisualElement.StyleProperty, "LeaveDarkBlueLabel");
                return label;
            }
        }
    }
}
