/*
 * Builds the miss-punch detail page in code and binds its controls to the page's binding context.
 */
using HRMSApp.Assets.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HRMSApp.Pages {

    public partial class MissPunchApplicationDetailPage : HRMSApp.Pages.Base.CustomPage {

        /// <summary>
        /// Approve and Reject send "1" and "0" to MissPunchApplicationCommand, and are shown only
        /// while ViewAcceptRejectButton is true.
        /// </summary>
        private void InitializeComponent() {
            Frame CreateRoundedFrame(int column, bool fixedHeight) {
                var frame = new Frame {
                    Padding = new Thickness(10, 0, 10, 0),
                    HasShadow = false,
                    CornerRadius = 20f
                };
                if (fixedHeight) {
                    frame.HeightRequest = 40;
                }
                frame.SetValue(Grid.ColumnProperty, column);
                frame.SetValue(Grid.RowProperty, 0);
                frame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");
                return frame;
            }

            Label CreateCaption(string text) {
                var label = new Label { Text = text, VerticalOptions = LayoutOptions.Center };
                label.SetValue(Grid.ColumnProperty, 0);
                label.SetValue(Grid.RowProperty, 0);
                return label;
            }

            Label CreateTimePart(string path) {
                var label = new Label {
                    IsEnabled = false,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                label.SetBinding(Label.TextProperty, new Binding(path));
                return label;
            }

            Label CreateSeparator() {
                var label = new Label {
                    Text = ":",
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                label.SetValue(Grid.ColumnProperty, 2);
                return label;
            }

            Label CreateTimeSummary(string path) {
                var label = new Label {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                label.SetBinding(Label.TextProperty, new Binding(path));
                label.SetValue(Grid.ColumnProperty, 4);
                label.SetValue(Grid.RowProperty, 0);
                return label;
            }

            Grid CreateTimeGrid(string caption, string hoursPath, string minutesPath, string summaryPath) {
                var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.8, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(33) });
                grid.Children.Add(CreateCaption(caption));
                var hoursFrame = CreateRoundedFrame(1, true);
                hoursFrame.Content = CreateTimePart(hoursPath);
                grid.Children.Add(hoursFrame);
                grid.Children.Add(CreateSeparator());
                var minutesFrame = CreateRoundedFrame(3, true);
                minutesFrame.Content = CreateTimePart(minutesPath);
                grid.Children.Add(minutesFrame);
                grid.Children.Add(CreateTimeSummary(summaryPath));
                return grid;
            }

            Grid CreateRemarksGrid(string caption, string placeholder, string propertyPath, bool editable) {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.4, GridUnitType.Star) });
                grid.Children.Add(CreateCaption(caption));

                var container = new StackLayout();
                container.SetValue(Grid.ColumnProperty, 1);
                container.SetValue(Grid.RowProperty, 0);

                var frame = CreateRoundedFrame(0, false);
                frame.ClearValue(Grid.ColumnProperty);
                frame.ClearValue(Grid.RowProperty);
                var editor = new Editor { Placeholder = placeholder, HeightRequest = 100 };
                if (!editable) {
                    editor.IsEnabled = false;
                }
                editor.SetBinding(Editor.TextProperty, new Binding(propertyPath + ".Value"));
                editor.SetDynamicResource(VisualElement.StyleProperty, "DatePickerStyle");
                frame.Content = editor;
                container.Children.Add(frame);

                var errorLabel = new Label { Margin = new Thickness(0, 0, 0, 0), IsVisible = false };
                errorLabel.SetBinding(Label.TextProperty, new Binding(propertyPath + ".Errors", converter: new FirstValidationErrorConverter()));
                errorLabel.SetDynamicResource(VisualElement.StyleProperty, "ValidationErrorLabelStyle");
                var invalidTrigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding(propertyPath + ".IsValid"),
                    Value = "False"
                };
                invalidTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
                errorLabel.Triggers.Add(invalidTrigger);
                container.Children.Add(errorLabel);

                grid.Children.Add(container);
                return grid;
            }

            Button CreateDecisionButton(int column, string parameter, string text) {
                var button = new Button {
                    Padding = new Thickness(0),
                    CommandParameter = parameter,
                    HeightRequest = 40,
                    CornerRadius = 20,
                    Text = text
                };
                button.SetValue(Grid.RowProperty, 0);
                button.SetValue(Grid.ColumnProperty, column);
                button.SetBinding(Button.CommandProperty, new Binding("MissPunchApplicationCommand"));
                button.SetDynamicResource(VisualElement.StyleProperty, "BlueButton");
                return button;
            }

            this.SetBinding(Page.TitleProperty, new Binding("Title"));

            var scrollView = new ScrollView {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var mainLayout = new StackLayout {
                Spacing = 10,
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var dateGrid = new Grid();
            dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.4, GridUnitType.Star) });
            dateGrid.Children.Add(CreateCaption("Date"));
            var dateFrame = CreateRoundedFrame(1, true);
            var dateLabel = new Label { IsEnabled = false, VerticalOptions = LayoutOptions.Center };
            dateLabel.SetBinding(Label.TextProperty, new Binding("MissPunchApplicationDate", stringFormat: "{0:dd/MM/yyyy}"));
            dateFrame.Content = dateLabel;
            dateGrid.Children.Add(dateFrame);
            mainLayout.Children.Add(dateGrid);

            var timesLayout = new StackLayout { Spacing = 10 };
            timesLayout.Children.Add(CreateTimeGrid("Time In", "SelectedShortMissPunchFromHours", "SelectedShortMissPunchFromMinutes", "MissPunchTimeIn"));
            timesLayout.Children.Add(CreateTimeGrid("Time Out", "SelectedShortMissPunchToHours", "SelectedShortMissPunchToMinutes", "MissPunchTimeOut"));
            mainLayout.Children.Add(timesLayout);

            mainLayout.Children.Add(CreateRemarksGrid("Remarks", "Remarks", "Remarks", false));

            var approverRemarksGrid = CreateRemarksGrid("Approver Remarks", "Approver Remarks", "ApproverRemarks", true);
            approverRemarksGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ViewAcceptRejectButton"));
            mainLayout.Children.Add(approverRemarksGrid);

            var memberLeavesContainer = new StackLayout { Spacing = 0 };
            var memberLeavesList = new StackLayout {
                Margin = new Thickness(-10, 0, -10, 0),
                Spacing = 0
            };
            var nameScope = NameScope.GetNameScope(this);
            if (nameScope == null) {
                nameScope = new NameScope();
            }
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("MemberLeavesList", memberLeavesList);
            if (memberLeavesList.StyleId == null) {
                memberLeavesList.StyleId = "MemberLeavesList";
            }
            MemberLeavesList = memberLeavesList;
            memberLeavesList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("MemberLeaves"));
            var memberLeaveTemplate = new DataTemplate();
            var templateLoader = new LeaveBalanceRowTemplate();
            ((IDataTemplate)memberLeaveTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(memberLeavesList, memberLeaveTemplate);
            memberLeavesContainer.Children.Add(memberLeavesList);
            mainLayout.Children.Add(memberLeavesContainer);

            var buttonsGrid = new Grid {
                RowSpacing = 0,
                ColumnSpacing = 15,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            buttonsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ViewAcceptRejectButton"));
            buttonsGrid.Children.Add(CreateDecisionButton(0, "1", "Approve"));
            buttonsGrid.Children.Add(CreateDecisionButton(1, "0", "Reject"));
            mainLayout.Children.Add(buttonsGrid);

            scrollView.Content = mainLayout;
            Content = scrollView;
        }
    }
}
