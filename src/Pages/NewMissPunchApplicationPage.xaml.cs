/*
 * Builds the whole page for entering a miss-punch application in code. Each control is bound by a
 * property path to whatever object becomes the page's BindingContext. The constructor calls
 * InitializeComponent, which stacks a date row, a Time In row, a Time Out row, a remarks row, a
 * bindable list of leave balances and a Submit/Cancel row inside a scroll view. The rows come from
 * static factory methods. Both time rows use CreateTimeGrid and CreatePickerFrame, which take
 * their binding paths as strings so one layout serves both. The page keeps no other state: values
 * move through bindings, and the buttons hand work to bound commands.
 */
using HRMSApp.Assets.Controls;
using HRMSApp.Assets.Converters;
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using iOSSpecific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace HRMSApp.Pages
{
    public partial class NewMissPunchApplicationPage : CustomPage
    {
        /// <summary>
        /// Assigned only in InitializeComponent, which gives it the MemberLeaves items source and
        /// the row template.
        /// </summary>
        private StackLayout MemberLeavesList;

        /// <summary>
        /// InitializeComponent is the private method below, not generated markup code, so the whole
        /// visual tree exists once the constructor returns.
        /// </summary>
        public NewMissPunchApplicationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Row factory for the leave balance list; each call builds a new row.
        /// </summary>
        private object LoadMemberLeaveTemplate() => new LeaveBalanceRowTemplate().LoadDataTemplate();

        /// <summary>
        /// Binding paths are plain strings resolved against BindingContext at runtime, so a
        /// mistyped path throws nothing and the control just stays empty. The -10 side margin on
        /// the leave list cancels the 10-unit padding of contentLayout, so the list rows reach the
        /// screen edges while the other rows stay inset.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));

            var contentLayout = new StackLayout
            {
                Spacing = 10,
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            contentLayout.Children.Add(CreateDateGrid());

            var timeLayout = new StackLayout
            {
                Spacing = 10,
                BackgroundColor = Color.Transparent
            };
            timeLayout.Children.Add(CreateTimeGrid("Time In", "IsTimeInEnable",
                "ShortMissPunchFromHours", "SelectedShortMissPunchFromHours",
                "ShortMissPunchFromMinutes", "SelectedShortMissPunchFromMinutes",
                "GeneralTimeInErrMsgIsVisible", "GeneralTimeInErrMsg"));
            timeLayout.Children.Add(CreateTimeGrid("Time Out", "IsTimeOutEnable",
                "ShortMissPunchToHours", "SelectedShortMissPunchToHours",
                "ShortMissPunchToMinutes", "SelectedShortMissPunchToMinutes",
                "GeneralTimeOutErrMsgIsVisible", "GeneralTimeOutErrMsg"));
            contentLayout.Children.Add(timeLayout);

            contentLayout.Children.Add(CreateRemarksGrid());

            var memberLeavesLayout = new StackLayout { Spacing = 0 };
            MemberLeavesList = new StackLayout
            {
                Margin = new Thickness(-10, 0, -10, 0),
                Spacing = 0
            };
            MemberLeavesList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("MemberLeaves"));
            BindableLayout.SetItemTemplate(MemberLeavesList, new DataTemplate(LoadMemberLeaveTemplate));
            memberLeavesLayout.Children.Add(MemberLeavesList);
            contentLayout.Children.Add(memberLeavesLayout);

            contentLayout.Children.Add(CreateButtonsGrid());

            Content = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = contentLayout
            };
        }

        /// <summary>
        /// The two star columns split width 1 : 1.2. With 220 units available, the label gets 100
        /// and the date frame 120. Children placed in row 0 need no row definition because the grid
        /// creates it.
        /// </summary>
        private static Grid CreateDateGrid()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.2, GridUnitType.Star) });

            var dateLabel = new Label
            {
                Text = "Date",
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(dateLabel, 0);
            Grid.SetRow(dateLabel, 0);
            grid.Children.Add(dateLabel);

            var dateFrame = new Frame
            {
                Padding = new Thickness(10, 0, 10, 0),
                HasShadow = false,
                CornerRadius = 20,
                HeightRequest = 40
            };
            Grid.SetColumn(dateFrame, 1);
            Grid.SetRow(dateFrame, 0);
            dateFrame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
            dateFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");

            // The format only affects display. For example, the fourth day of the ninth month
            // shows as 04/09 followed by the four-digit year.
            var datePicker = new DatePicker { Format = "dd/MM/yyyy" };
            // TwoWay writes the picked date back to MissPunchApplicationDate. MinimumDate is bound
            // one-way to FromLeaveDate, so earlier days cannot be chosen.
            datePicker.SetBinding(DatePicker.DateProperty, new Binding("MissPunchApplicationDate", BindingMode.TwoWay));
            datePicker.SetBinding(DatePicker.MinimumDateProperty, new Binding("FromLeaveDate"));
            datePicker.SetDynamicResource(VisualElement.StyleProperty, "DatePickerStyle");
            // On iOS the bound date changes only when the user confirms the picker, not on every
            // wheel movement.
            datePicker.SetValue(iOSSpecific.DatePicker.UpdateModeProperty, iOSSpecific.UpdateMode.WhenFinished);

            dateFrame.Content = datePicker;
            grid.Children.Add(dateFrame);

            return grid;
        }

        /// <summary>
        /// Row 0 holds the title, checkbox, hour picker, colon and minute picker. Row 1 holds the
        /// error text under the two pickers. The columns are 1.8*, 40, *, 10, *. On a 300-unit
        /// width, the 50 fixed units leave 250 spread over 3.8 stars: about 118 for the title and
        /// about 66 for each picker.
        /// </summary>
        private static Grid CreateTimeGrid(string title, string enableProperty,
            string hoursProperty, string selectedHourProperty,
            string minutesProperty, string selectedMinuteProperty,
            string errorVisibleProperty, string errorProperty)
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.8, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var titleLabel = new Label
            {
                Text = title,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 0);
            Grid.SetRow(titleLabel, 0);
            grid.Children.Add(titleLabel);

            var switchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(switchLayout, 1);
            Grid.SetRow(switchLayout, 0);

            var switchControl = new SwitchControl
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20
            };
            switchControl.SetValue(SwitchControl.DisableImageProperty, "cb_unchecked");
            switchControl.SetValue(SwitchControl.EnableImageProperty, "cb_checked");
            // The same enableProperty path also drives IsEnabled on both picker frames. Toggling
            // this checkbox therefore turns that row's hour and minute pickers on or off together.
            switchControl.SetBinding(SwitchControl.IsActiveProperty, new Binding(enableProperty, BindingMode.TwoWay));
            switchLayout.Children.Add(switchControl);
            grid.Children.Add(switchLayout);

            // The hour picker goes in column 2 and the minute picker in column 4, with the colon
            // label in column 3 between them.
            grid.Children.Add(CreatePickerFrame(2, enableProperty, "Hour", hoursProperty, selectedHourProperty));

            var separatorLabel = new Label
            {
                Text = ":",
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(separatorLabel, 3);
            Grid.SetRow(separatorLabel, 0);
            grid.Children.Add(separatorLabel);

            grid.Children.Add(CreatePickerFrame(4, enableProperty, "Min", minutesProperty, selectedMinuteProperty));

            var errorLabel = new Label { Margin = new Thickness(0) };
            Grid.SetColumn(errorLabel, 2);
            // Spanning columns 2 to 4 aligns the message under both pickers and the colon, not
            // under the title.
            Grid.SetColumnSpan(errorLabel, 3);
            Grid.SetRow(errorLabel, 1);
            // Visibility and text come from two separate view-model properties, unlike the remarks
            // row, which reads a validation object.
            errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(errorVisibleProperty));
            errorLabel.SetBinding(Label.TextProperty, new Binding(errorProperty));
            errorLabel.SetDynamicResource(VisualElement.StyleProperty, "ValidationErrorLabelStyle");
            grid.Children.Add(errorLabel);

            return grid;
        }

        /// <summary>
        /// Creates one rounded picker for a time row. It is placed in row 0 of the given column,
        /// and both the frame and the picker follow the row's enable flag. itemsProperty and
        /// selectedItemProperty name the list and the selection. For the Time In hour these are
        /// ShortMissPunchFromHours and SelectedShortMissPunchFromHours.
        /// </summary>
        private static Frame CreatePickerFrame(int column, string enableProperty, string title, string itemsProperty, string selectedItemProperty)
        {
            var frame = new Frame
            {
                Padding = new Thickness(8, 0, 5, 0),
                HasShadow = false,
                CornerRadius = 20,
                HeightRequest = 40
            };
            frame.SetBinding(VisualElement.IsEnabledProperty, new Binding(enableProperty));
            Grid.SetColumn(frame, column);
            Grid.SetRow(frame, 0);
            frame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");

            // Besides disabling the frame, this trigger dims it to 0.6 opacity while the enable
            // property reads false. The look returns when the flag becomes true again.
            var disabledTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding(enableProperty),
                Value = "False"
            };
            disabledTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.6 });
            frame.Triggers.Add(disabledTrigger);

            var picker = new CustomPicker
            {
                Title = title,
                HeightRequest = 40
            };
            // The picker binds the same flag as its frame, so both follow the one switch.
            picker.SetBinding(VisualElement.IsEnabledProperty, new Binding(enableProperty));
            Grid.SetColumn(picker, 0);
            picker.SetBinding(Picker.ItemsSourceProperty, new Binding(itemsProperty));
            // No mode is given here, so the selection binding uses Picker.SelectedItem's default
            // binding mode.
            picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedItemProperty));
            picker.SetDynamicResource(VisualElement.StyleProperty, "BlackPickerStyle");
            picker.SetValue(iOSSpecific.Picker.UpdateModeProperty, iOSSpecific.UpdateMode.WhenFinished);
            picker.SetValue(CustomPicker.ImageProperty, "blue_down");

            frame.Content = picker;

            return frame;
        }

        private static Grid CreateRemarksGrid()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // Uses the same 1 : 1.2 split as the date row, so the remarks box lines up under the
            // date box.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.2, GridUnitType.Star) });

            var remarksLabel = new Label
            {
                Text = "Remarks",
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(remarksLabel, 0);
            Grid.SetRow(remarksLabel, 0);
            grid.Children.Add(remarksLabel);

            var remarksLayout = new StackLayout();
            Grid.SetColumn(remarksLayout, 1);
            Grid.SetRow(remarksLayout, 0);

            var remarksFrame = new Frame
            {
                Padding = new Thickness(10, 0, 10, 0),
                HasShadow = false,
                CornerRadius = 20
            };
            remarksFrame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
            remarksFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");

            var remarksEditor = new Editor
            {
                Placeholder = "Remarks",
                HeightRequest = 100
            };
            // Remarks is an object exposing Value, Errors and IsValid. The editor binds only
            // Value, and the error label below reads the other two.
            remarksEditor.SetBinding(Editor.TextProperty, new Binding("Remarks.Value"));
            remarksEditor.SetDynamicResource(VisualElement.StyleProperty, "DatePickerStyle");

            remarksFrame.Content = remarksEditor;
            remarksLayout.Children.Add(remarksFrame);

            // Starts hidden. The trigger below only shows it while Remarks.IsValid is false. When
            // the trigger stops applying, IsVisible returns to false.
            var remarksErrorLabel = new Label
            {
                Margin = new Thickness(0),
                IsVisible = false
            };
            // The converter turns the Errors collection into the one message the label displays.
            remarksErrorLabel.SetBinding(Label.TextProperty, new Binding("Remarks.Errors", converter: new FirstValidationErrorConverter()));
            remarksErrorLabel.SetDynamicResource(VisualElement.StyleProperty, "ValidationErrorLabelStyle");

            var invalidTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("Remarks.IsValid"),
                Value = "False"
            };
            invalidTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            remarksErrorLabel.Triggers.Add(invalidTrigger);

            remarksLayout.Children.Add(remarksErrorLabel);
            grid.Children.Add(remarksLayout);

            return grid;
        }

        private static Grid CreateButtonsGrid()
        {
            // No column definitions are added. Placing the buttons in columns 0 and 1 makes the
            // grid create two star columns, so each button gets half of the width left after the
            // 15-unit spacing.
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 15,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };

            var submitButton = new Button
            {
                Padding = new Thickness(0),
                HeightRequest = 40,
                CornerRadius = 20,
                Text = "Submit"
            };
            Grid.SetRow(submitButton, 0);
            Grid.SetColumn(submitButton, 0);
            // Tapping runs the bound command, and the button's enabled state follows that
            // command's CanExecute.
            submitButton.SetBinding(Button.CommandProperty, new Binding("SubmitMissPunchApplicationCommand"));
            submitButton.SetDynamicResource(VisualElement.StyleProperty, "BlueButton");
            grid.Children.Add(submitButton);

            var cancelButton = new Button
            {
                Padding = new Thickness(0),
                HeightRequest = 40,
                CornerRadius = 20,
                Text = "Cancel"
            };
            Grid.SetRow(cancelButton, 0);
            Grid.SetColumn(cancelButton, 1);
            // Cancel is styled differently from Submit, but it works the same way and only calls
            // its bound command.
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelMissPunchApplicationCommand"));
            cancelButton.SetDynamicResource(VisualElement.StyleProperty, "BlueBorderButton");
            grid.Children.Add(cancelButton);

            return grid;
        }
    }
}
