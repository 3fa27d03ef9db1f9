/*
 * Builds the pay slip screen in code, binding a month picker, a Show button and the earnings,
 * deductions and totals tables to the page's binding context.
 */
using HRMSApp.Assets.Controls;
using HRMSApp.Models;
using HRMSApp.Pages.Base;
using HRMSApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaySlipPage : CustomPage
    {
        private StackLayout EarningsList;
        private StackLayout DeductionsList;

        public PaySlipPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Also registers both row lists under their names, setting StyleId only where it is still
        /// null.
        /// </summary>
        private void InitializeComponent()
        {
            Label CreateLabel(string text, string style, int row, int column)
            {
                var label = new Label { Text = text };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                label.SetDynamicResource(VisualElement.StyleProperty, style);
                return label;
            }

            Label CreateBoundLabel(string path, string style, int row, int column)
            {
                var label = new Label();
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                label.SetBinding(Label.TextProperty, path);
                label.SetDynamicResource(VisualElement.StyleProperty, style);
                return label;
            }

            BoxView CreateBorder()
            {
                var border = new BoxView();
                border.SetDynamicResource(VisualElement.StyleProperty, "PaySlipBorder");
                return border;
            }

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var contentLayout = new StackLayout();
            contentLayout.SetDynamicResource(VisualElement.StyleProperty, "Default");
            contentLayout.Padding = new Thickness(10);
            contentLayout.Spacing = 15;

            // Month selection
            var monthGrid = new Grid { ColumnSpacing = 10 };
            monthGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            monthGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var monthFrame = new Frame
            {
                Padding = new Thickness(10, 0, 10, 0),
                HasShadow = false,
                CornerRadius = 23f,
                HeightRequest = 45
            };
            monthFrame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
            monthFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");

            var monthPicker = new CustomPicker { Title = "Select Month" };
            Grid.SetColumn(monthPicker, 0);
            monthPicker.SetBinding(Picker.ItemsSourceProperty, "PaySlipMonths");
            monthPicker.SetBinding(Picker.SelectedItemProperty, "SelectedPaySlipMonth");
            monthPicker.ItemDisplayBinding = new Binding("Name");
            monthPicker.SetDynamicResource(VisualElement.StyleProperty, "PickerStyle");
            monthPicker.SetValue(CustomPicker.ImageProperty, "arrow_down");
            monthFrame.Content = monthPicker;
            monthGrid.Children.Add(monthFrame);

            var showButton = new Button { Text = "Show" };
            Grid.SetColumn(showButton, 1);
            showButton.SetBinding(Button.CommandProperty, "PaySlipCommand");
            showButton.SetDynamicResource(VisualElement.StyleProperty, "BlueButton");
            showButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            showButton.VerticalOptions = LayoutOptions.CenterAndExpand;
            monthGrid.Children.Add(showButton);
            contentLayout.Children.Add(monthGrid);

            // Pay slip table
            var tableLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Black,
                Padding = new Thickness(2)
            };

            var detailsLayout = new StackLayout();
            detailsLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "LightSilver");
            detailsLayout.Spacing = 0;

            // Earnings header
            var earningsHeader = new Grid();
            earningsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            earningsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            earningsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            earningsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            earningsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            earningsHeader.Children.Add(CreateLabel("Earnings", "PaySlipSemiBoldHeaderLabel", 0, 0));
            var earningsBorder1 = CreateBorder();
            Grid.SetColumn(earningsBorder1, 1);
            earningsHeader.Children.Add(earningsBorder1);
            earningsHeader.Children.Add(CreateLabel("Rate Amount", "PaySlipSemiBoldHeaderLabel", 0, 2));
            var earningsBorder2 = CreateBorder();
            Grid.SetColumn(earningsBorder2, 3);
            earningsHeader.Children.Add(earningsBorder2);
            earningsHeader.Children.Add(CreateLabel("Earn Amount", "PaySlipSemiBoldHeaderLabel", 0, 4));
            detailsLayout.Children.Add(earningsHeader);

            // Earnings rows
            var earningsList = new StackLayout { Spacing = 0 };
            earningsList.SetBinding(BindableLayout.ItemsSourceProperty, "PayslipDetail.earnings");
            var earningsTemplate = new DataTemplate();
            var earningsTemplateLoader = new EarningsTemplateLoader();
            ((IDataTemplate)earningsTemplate).LoadTemplate = earningsTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(earningsList, earningsTemplate);
            detailsLayout.Children.Add(earningsList);

            var earningsSeparator = CreateBorder();
            earningsSeparator.HeightRequest = 2;
            detailsLayout.Children.Add(earningsSeparator);

            // Total earnings
            var totalEarningsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            totalEarningsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            totalEarningsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            totalEarningsGrid.Children.Add(CreateLabel("Total \nEarnings", "PaySlipSemiBoldLabel", 0, 0));
            totalEarningsGrid.Children.Add(CreateBoundLabel("PayslipDetail.employeeDetails.grosssalary", "PaySlipAmountLabel", 0, 1));
            detailsLayout.Children.Add(totalEarningsGrid);

            var totalEarningsSeparator = CreateBorder();
            totalEarningsSeparator.HeightRequest = 1;
            detailsLayout.Children.Add(totalEarningsSeparator);

            // Deductions header
            var deductionsHeader = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            deductionsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            deductionsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            deductionsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            deductionsHeader.Children.Add(CreateLabel("Deductions", "PaySlipSemiBoldLabel", 0, 0));
            var deductionsBorder = CreateBorder();
            Grid.SetColumn(deductionsBorder, 1);
            deductionsHeader.Children.Add(deductionsBorder);
            var amountLabel = CreateLabel("Amount", "PaySlipSemiBoldLabel", 0, 2);
            amountLabel.Margin = new Thickness(10, 10, 20, 10);
            amountLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            deductionsHeader.Children.Add(amountLabel);
            detailsLayout.Children.Add(deductionsHeader);

            // Deductions rows
            var deductionsList = new StackLayout { Spacing = 0 };
            deductionsList.SetBinding(BindableLayout.ItemsSourceProperty, "PayslipDetail.deductions");
            var deductionsTemplate = new DataTemplate();
            var deductionsTemplateLoader = new DeductionsTemplateLoader();
            ((IDataTemplate)deductionsTemplate).LoadTemplate = deductionsTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(deductionsList, deductionsTemplate);
            detailsLayout.Children.Add(deductionsList);

            var deductionsSeparator = CreateBorder();
            deductionsSeparator.HeightRequest = 2;
            detailsLayout.Children.Add(deductionsSeparator);

            // Totals and payment details
            var summaryGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            summaryGrid.Children.Add(CreateLabel("Total \nDeduction", "PaySlipSemiBoldLabel", 0, 0));
            summaryGrid.Children.Add(CreateBoundLabel("PayslipDetail.employeeDetails.totaldeduction", "PaySlipAmountLabel", 0, 2));

            var deductionTotalSeparator = CreateBorder();
            Grid.SetRow(deductionTotalSeparator, 1);
            Grid.SetColumnSpan(deductionTotalSeparator, 3);
            deductionTotalSeparator.HeightRequest = 1;
            deductionTotalSeparator.VerticalOptions = LayoutOptions.Center;
            summaryGrid.Children.Add(deductionTotalSeparator);

            summaryGrid.Children.Add(CreateLabel("Net Pay", "PaySlipSemiBoldLabel", 2, 0));
            summaryGrid.Children.Add(CreateBoundLabel("PayslipDetail.employeeDetails.netpay", "PaySlipAmountLabel", 2, 2));

            var netPaySeparator = CreateBorder();
            Grid.SetRow(netPaySeparator, 3);
            Grid.SetColumnSpan(netPaySeparator, 3);
            netPaySeparator.HeightRequest = 1;
            netPaySeparator.VerticalOptions = LayoutOptions.Center;
            summaryGrid.Children.Add(netPaySeparator);

            summaryGrid.Children.Add(CreateLabel("Payment \nMode :", "PaySlipSemiBoldLabel", 4, 0));
            summaryGrid.Children.Add(CreateBoundLabel("PayslipDetail.employeeDetails.paymentmode", "PaySlipAmountLabel", 4, 2));
            summaryGrid.Children.Add(CreateLabel("Bank Name :", "PaySlipSemiBoldLabel", 5, 0));
            summaryGrid.Children.Add(CreateBoundLabel("PayslipDetail.employeeDetails.bankname", "PaySlipAmountLabel", 5, 2));
            summaryGrid.Children.Add(CreateLabel("Account No .:", "PaySlipSemiBoldLabel", 6, 0));
            summaryGrid.Children.Add(CreateBoundLabel("PayslipDetail.employeeDetails.bankacno", "PaySlipAmountLabel", 6, 2));
            detailsLayout.Children.Add(summaryGrid);

            tableLayout.Children.Add(detailsLayout);
            contentLayout.Children.Add(tableLayout);
            scrollView.Content = contentLayout;

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("EarningsList", earningsList);
            if (earningsList.StyleId == null)
                earningsList.StyleId = "EarningsList";
            nameScope.RegisterName("DeductionsList", deductionsList);
            if (deductionsList.StyleId == null)
                deductionsList.StyleId = "DeductionsList";
            EarningsList = earningsList;
            DeductionsList = deductionsList;

            this.SetBinding(Page.TitleProperty, "Title");
            Content = scrollView;
        }
    }
}
