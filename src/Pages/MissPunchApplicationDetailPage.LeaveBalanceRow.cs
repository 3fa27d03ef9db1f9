/*
 * Builds the visual for one leave-balance row: six labels bound to a leave record's fields sit in
 * weighted grid columns, with a thin silver divider line underneath.
 */
using Xamarin.Forms;


namespace HRMSApp.Pages
{
    public partial class MissPunchApplicationDetailPage
    {
        private StackLayout MemberLeavesList;

        private sealed partial class LeaveBalanceRowTemplate
        {
            internal object LoadDataTemplate()
            {
                // Star widths split the width left after padding by weight, so 1.5 of 6.5 total
                // stars gives the leave-type column about 23 percent and each numeric column about
                // 15 percent.
                Grid grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{Width=new GridLength(1.5, GridUnitType.Star)},
                        new ColumnDefinition{Width=GridLength.Star},
                        new ColumnDefinition{Width=GridLength.Star},
                        new ColumnDefinition{Width=GridLength.Star},
                        new ColumnDefinition{Width=GridLength.Star},
                        new ColumnDefinition{Width=GridLength.Star}
                    },
                    Children = {
                        CreateLeaveLabel("LeaveType", 0),
                        CreateLeaveLabel("CurrentBalance", 1),
                        CreateLeaveLabel("AllreadyApplied", 2),
                        CreateLeaveLabel("AvailableBalance", 3),
                        CreateLeaveLabel("ApplyingFor", 4),
                        CreateLeaveLabel("ClosingBalance", 5)
                    },
                    Padding = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetRow(grid, 0);
                // Zero spacing keeps the one-unit divider right under the grid, so rows appear
                // separated by a single line.
                return new StackLayout
                {
                    Spacing = 0.0,
                    Children = {
                        grid,
                        new BoxView
                        {
                            HeightRequest = 1.0,
                            BackgroundColor = Color.Silver,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        }
                    }
                };
            }

            /// <summary>
            /// The path resolves against the row's BindingContext, so each label shows one property
            /// of the item the template is applied to.
            /// </summary>
            private static Label CreateLeaveLabel(string path, int column)
            {
                Label label = new Label();
                Grid.SetColumn(label, column);
                label.SetBinding(Label.TextProperty, path);
                // The style is looked up by key at runtime and re-applied if that resource changes
                // later.
                label.SetDynamicResource(VisualElement.StyleProperty, "LeaveDarkBlueLabel");
                return label;
            }
        }
    }
}
