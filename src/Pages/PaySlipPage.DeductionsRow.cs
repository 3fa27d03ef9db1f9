/*
 * Builds, in code, the view for one deductions row on the pay slip: a one-unit-high top border
 * stacked above a three-column grid. The grid's outer columns hold a label bound to "key" and a
 * label bound to "value", split by a one-unit-wide border column. The nested loader class hands
 * this builder out through an instance method, and styles are set as dynamic resources so they
 * follow resource changes.
 */
using System;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using HRMSApp.Pages.Base;
using Acr.UserDialogs;

using Decimal = System.Decimal;


namespace HRMSApp.Pages
{
	public partial class PaySlipPage : CustomPage
	{
        private sealed class DeductionsTemplateLoader
        {
            /// <summary>
            /// Each call returns a new view tree from the static builder, so rows never share
            /// controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return PaySlipPage.LoadDataTemplate();
            }
        }

        private static View LoadDataTemplate()
        {
            BoxView topBorder = new BoxView
            {
                HeightRequest = 1,
            };
            topBorder.SetDynamicResource(VisualElement.StyleProperty, "PaySlipBorder");

            Label keyLabel = new Label();
            Grid.SetColumn(keyLabel, 0);
            keyLabel.SetBinding(Label.TextProperty, "key");
            keyLabel.SetDynamicResource(VisualElement.StyleProperty, "PaySlipAmountCenterLabel");

            BoxView columnBorder = new BoxView();
            Grid.SetColumn(columnBorder, 1);
            columnBorder.SetDynamicResource(VisualElement.StyleProperty, "PaySlipBorder");

            // EndAndExpand pushes the amount to the right edge of its column.
            Label valueLabel = new Label
            {
                Margin = new Thickness (10,10,20,10),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(valueLabel, 2);
            valueLabel.SetBinding(Label.TextProperty, "value");
            valueLabel.SetDynamicResource(VisualElement.StyleProperty, "PaySlipAmountLabel");

            // Both star columns split the leftover width evenly; the fixed 1-unit middle column is
            // the vertical divider.
            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,

                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Star)},
                    new ColumnDefinition{ Width = new GridLength (1)},
                    new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Star)}

                },

                Children =
                {
                    keyLabel,

                    columnBorder,

                    valueLabel

                }

            };

            // Spacing 0 keeps the top border flush against the grid.
            StackLayout stackLayout = new StackLayout()
            {
                Spacing = 0,
                Children =

                {

                    topBorder,

                    grid


                }

            };


            return stackLayout;

        }
	}
}
