/*
 * Builds the leave-application page in code: a two-tab header, a "New Application" button beside a
 * status picker, and two list sections that share one grid row. Every view is driven by bindings
 * to the page's binding context. Flags such as IsAppliReceivedView and IsMyAppliView decide which
 * tab looks selected and which list is shown, and other bound properties supply the items and
 * empty-state flags. Helper methods produce the repeated pieces: tabs, tab underlines, header
 * labels, list setup and the "No Data Found" fallback.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Pages.Base;
using HRMSApp.Pages.Popups;
using HRMSApp.Assets.Controls;
using HRMSApp.Assets.Converters;
using DLToolkit.Forms.Controls;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaveApplicationPage : CustomPage
    {
        /// <summary>
        /// Kept as fields so the two lists built in InitializeComponent stay reachable from
        /// elsewhere in the class.
        /// </summary>
        private FlowListView AppliReceivedListView;
        private FlowListView MyAppliListView;

        /// <summary>
        /// Only builds the view tree; all data and state come through the binding context.
        /// </summary>
        public LeaveApplicationPage()
        {
            InitializeComponent();


        }

        /// <summary>
        /// Both list sections sit in row 1 of the root grid, and only their IsVisible bindings keep
        /// them apart. The New Application button is hidden by a trigger while IsAppliReceivedView
        /// is true, so it shows on the My Application tab.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Tabs
            var tabGrid = new Grid
            {
                IsClippedToBounds = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tabGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            tabGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            tabGrid.Children.Add(CreateTab("APPLICATION RECEIVED", "AppliReceived", "IsAppliReceivedView", 0));
            tabGrid.Children.Add(CreateTab("MY APPLICATION", "MyAppli", "IsMyAppliView", 1));
            tabGrid.Children.Add(CreateTabIndicator("IsAppliReceivedView", 0));
            tabGrid.Children.Add(CreateTabIndicator("IsMyAppliView", 1));

            var tabFrame = new Frame
            {
                Visual = VisualMarker.Material,
                BackgroundColor = Color.White,
                HasShadow = true,
                Padding = new Thickness(0),
                CornerRadius = 0,
                Content = tabGrid
            };

            // New application button and status filter
            var newApplicationButton = new Button
            {
                Text = "New Application",
                HeightRequest = 40,
                CornerRadius = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            newApplicationButton.SetBinding(Button.CommandProperty, new Binding("NewLeaveApplicationCommand"));
            newApplicationButton.SetDynamicResource(VisualElement.StyleProperty, "BlueBorderButton");

            var newApplicationView = new ContentView
            {
                IsVisible = true,
                VerticalOptions = LayoutOptions.Start,
                Content = newApplicationButton
            };
            Grid.SetColumn(newApplicationView, 0);
            var newApplicationTrigger = new DataTrigger(typeof(ContentView))
            {
                Binding = new Binding("IsAppliReceivedView"),
                Value = "True"
            };
            newApplicationTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            newApplicationView.Triggers.Add(newApplicationTrigger);

            var statusLabelView = new ContentView
            {
                Content = new Label
                {
                    Text = "Status",
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }
            };
            Grid.SetColumn(statusLabelView, 0);

            var statusPicker = new CustomPicker
            {
                Title = "Status",
                HeightRequest = 40
            };
            Grid.SetColumn(statusPicker, 0);
            statusPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("LeaveStatus"));
            statusPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedLeaveStatus"));
            statusPicker.SetDynamicResource(VisualElement.StyleProperty, "PickerStyle");
            statusPicker.SetValue(CustomPicker.ImageProperty, "arrow_down");

            var statusFrame = new Frame
            {
                Padding = new Thickness(10, 0, 10, 0),
                HasShadow = false,
                CornerRadius = 20,
                HeightRequest = 40,
                Content = statusPicker
            };
            Grid.SetColumn(statusFrame, 1);
            statusFrame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
            statusFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");

            var statusGrid = new Grid
            {
                ColumnSpacing = 10,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(statusGrid, 1);
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.2, GridUnitType.Star) });
            statusGrid.Children.Add(statusLabelView);
            statusGrid.Children.Add(statusFrame);

            var actionGrid = new Grid
            {
                Padding = new Thickness(10),
                ColumnSpacing = 10,
                VerticalOptions = LayoutOptions.Start
            };
            actionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.3, GridUnitType.Star) });
            actionGrid.Children.Add(newApplicationView);
            actionGrid.Children.Add(statusGrid);

            var headerLayout = new StackLayout();
            Grid.SetRow(headerLayout, 0);
            headerLayout.Children.Add(tabFrame);
            headerLayout.Children.Add(actionGrid);
            rootGrid.Children.Add(headerLayout);

            // Applications received
            var appliReceivedGrid = new Grid();
            Grid.SetRow(appliReceivedGrid, 1);
            appliReceivedGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAppliReceivedView"));
            appliReceivedGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            appliReceivedGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var appliReceivedHeader = new Grid { Padding = new Thickness(10) };
            Grid.SetRow(appliReceivedHeader, 0);
            appliReceivedHeader.SetDynamicResource(VisualElement.BackgroundColorProperty, "TabBlueColor");
            appliReceivedHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            appliReceivedHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            appliReceivedHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            appliReceivedHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            appliReceivedHeader.Children.Add(CreateHeaderLabel("Date", 0));
            appliReceivedHeader.Children.Add(CreateHeaderLabel("Type", 1));
            appliReceivedHeader.Children.Add(CreateHeaderLabel("Days", 2));
            appliReceivedHeader.Children.Add(CreateHeaderLabel("View", 3));
            appliReceivedGrid.Children.Add(appliReceivedHeader);

            AppliReceivedListView = new FlowListView();
            SetupListView(AppliReceivedListView, "ShowEmptyAppliReceivedMessage", "AppliReceivedList", new DataTemplate(CreateAppliReceivedItemView));
            appliReceivedGrid.Children.Add(AppliReceivedListView);
            appliReceivedGrid.Children.Add(CreateEmptyMessage("ShowEmptyAppliReceivedMessage"));
            rootGrid.Children.Add(appliReceivedGrid);

            // My applications
            var myAppliGrid = new Grid();
            Grid.SetRow(myAppliGrid, 1);
            myAppliGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMyAppliView"));
            myAppliGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            myAppliGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var myAppliHeader = new Grid
            {
                Padding = new Thickness(10),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(myAppliHeader, 0);
            myAppliHeader.SetDynamicResource(VisualElement.BackgroundColorProperty, "TabBlueColor");
            myAppliHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            myAppliHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            myAppliHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            myAppliHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            myAppliHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            myAppliHeader.Children.Add(CreateHeaderLabel("Date", 0));
            myAppliHeader.Children.Add(CreateHeaderLabel("Type", 1));
            myAppliHeader.Children.Add(CreateHeaderLabel("Days", 2));
            myAppliGrid.Children.Add(myAppliHeader);

            MyAppliListView = new FlowListView();
            SetupListView(MyAppliListView, "ShowEmptyMyAppliMessage", "MyAppliList", new DataTemplate(CreateMyAppliItemView));
            myAppliGrid.Children.Add(MyAppliListView);
            myAppliGrid.Children.Add(CreateEmptyMessage("ShowEmptyMyAppliMessage"));
            rootGrid.Children.Add(myAppliGrid);

            Content = rootGrid;
        }

        /// <summary>
        /// The label starts in the selected style, and its trigger swaps in the unselected style
        /// when the bound flag is false. A tap runs ToggleLeaveAppliView with commandParameter (for
        /// example "MyAppli"), so the binding context decides which flag to change.
        /// </summary>
        private ContentView CreateTab(string text, string commandParameter, string selectedPath, int column)
        {
            var label = new Label { Text = text };
            label.SetDynamicResource(Label.FontSizeProperty, "FontSize12");
            label.SetDynamicResource(VisualElement.StyleProperty, "ProfileSelectedTabLabel");

            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding(selectedPath),
                Value = "False"
            };
            trigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = new Xamarin.Forms.Internals.DynamicResource("ProfileUnSelectedTabLabel") });
            trigger.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = new Xamarin.Forms.Internals.DynamicResource("FontSize12") });
            label.Triggers.Add(trigger);

            var tapGesture = new TapGestureRecognizer { CommandParameter = commandParameter };
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ToggleLeaveAppliView"));

            var tab = new ContentView
            {
                Padding = new Thickness(15),
                Content = label
            };
            Grid.SetRow(tab, 0);
            Grid.SetColumn(tab, column);
            tab.GestureRecognizers.Add(tapGesture);
            return tab;
        }

        /// <summary>
        /// Fills the 5-unit second row under a tab. It is blue unless the flag is false, which
        /// makes it transparent, so only the active tab is underlined.
        /// </summary>
        private BoxView CreateTabIndicator(string selectedPath, int column)
        {
            var indicator = new BoxView
            {
                HeightRequest = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                CornerRadius = new CornerRadius(5, 5, 0, 0)
            };
            Grid.SetRow(indicator, 1);
            Grid.SetColumn(indicator, column);
            indicator.SetDynamicResource(VisualElement.BackgroundColorProperty, "BlueColor");

            var trigger = new DataTrigger(typeof(BoxView))
            {
                Binding = new Binding(selectedPath),
                Value = "False"
            };
            trigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            indicator.Triggers.Add(trigger);
            return indicator;
        }

        private Label CreateHeaderLabel(string text, int column)
        {
            var label = new Label { Text = text };
            Grid.SetColumn(label, column);
            label.SetDynamicResource(VisualElement.StyleProperty, "WhiteBoldLabel");
            label.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
            return label;
        }

        /// <summary>
        /// IsVisible is the inverse of the empty-message flag, so the list and the message from
        /// CreateEmptyMessage swap places in row 1. A FlowColumnCount of 1 puts one item on each
        /// row.
        /// </summary>
        private void SetupListView(FlowListView listView, string emptyMessagePath, string itemsPath, DataTemplate itemTemplate)
        {
            Grid.SetRow(listView, 1);
            listView.SetBinding(VisualElement.IsVisibleProperty, new Binding(emptyMessagePath, BindingMode.Default, new InverseBooleanConverter()));
            listView.SetBinding(FlowListView.FlowItemsSourceProperty, new Binding(itemsPath));
            listView.BackgroundColor = Color.Transparent;
            listView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            listView.HasUnevenRows = true;
            listView.FlowColumnCount = 1;
            listView.SeparatorVisibility = SeparatorVisibility.None;
            listView.FlowColumnTemplate = itemTemplate;
        }

        private StackLayout CreateEmptyMessage(string emptyMessagePath)
        {
            var emptyLayout = new StackLayout { VerticalOptions = LayoutOptions.Start };
            Grid.SetRow(emptyLayout, 1);
            // Shows when the flag is true, the opposite of the list's inverted binding to the same
            // path.
            emptyLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(emptyMessagePath));
            emptyLayout.Children.Add(new Label
            {
                Text = "No Data Found",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            });
            return emptyLayout;
        }
    }
}
