/*
 * Builds the miss-punch application page in code: a two-tab header, a filter row with a New
 * Request button and a status picker, and two list sections that share one grid row. All behaviour
 * comes through bindings to the page's BindingContext. Tapping a tab sends "AppliReceived" or
 * "MyAppli" to ToggleMissPunchAppliView. The IsAppliReceivedView and IsMyAppliView flags then pick
 * the tab styles, the indicator colours and the section that shows.
 */
using HRMSApp.Assets.Controls;
using HRMSApp.Assets.Converters;
using HRMSApp.Pages.Base;
using HRMSApp.ViewModels;
using Xamarin.Forms;
using DLToolkit.Forms.Controls;

namespace HRMSApp.Pages
{
	public partial class MissPunchApplicationPage: CustomPage
	{
		/// <summary>
		/// Created in InitializeComponent, so this and MyAppliListView stay null until it has run.
		/// </summary>
		private FlowListView AppliReceivedListView;
		private FlowListView MyAppliListView;

		/// <summary>
		/// Root row 0 sizes to the tabs and filter, and row 1 takes the rest for the list sections.
		/// The New Request button is hidden by a trigger while IsAppliReceivedView reads True, so
		/// it only appears on the My Application tab.
		/// </summary>
		private void InitializeComponent()
		{
			SetBinding(Page.TitleProperty, new Binding("Title"));

			var rootGrid = new Grid();
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var topLayout = new StackLayout();

			var tabFrame = new Frame
			{
				Visual = VisualMarker.Material,
				BackgroundColor = Color.White,
				HasShadow = true,
				Padding = new Thickness(0),
				CornerRadius = 0
			};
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
			tabGrid.Children.Add(CreateTab("APPLICATION RECEIVED", "AppliReceived", "IsAppliReceivedView"), 0, 0);
			tabGrid.Children.Add(CreateTab("MY APPLICATION", "MyAppli", "IsMyAppliView"), 1, 0);
			tabGrid.Children.Add(CreateTabIndicator("IsAppliReceivedView"), 0, 1);
			tabGrid.Children.Add(CreateTabIndicator("IsMyAppliView"), 1, 1);
			tabFrame.Content = tabGrid;
			topLayout.Children.Add(tabFrame);

			var filterGrid = new Grid
			{
				Padding = new Thickness(10),
				ColumnSpacing = 10,
				VerticalOptions = LayoutOptions.Start
			};
			filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.3, GridUnitType.Star) });

			var newRequestView = new ContentView
			{
				IsVisible = true,
				VerticalOptions = LayoutOptions.Start
			};
			var newRequestTrigger = new DataTrigger(typeof(ContentView)) { Binding = new Binding("IsAppliReceivedView"), Value = "True" };
			newRequestTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
			newRequestView.Triggers.Add(newRequestTrigger);
			var newRequestButton = new Button
			{
				Text = "New Request",
				HeightRequest = 40,
				CornerRadius = 20,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			newRequestButton.SetBinding(Button.CommandProperty, "NewMissPunchApplicationCommand");
			newRequestButton.SetDynamicResource(VisualElement.StyleProperty, "BlueBorderButton");
			newRequestView.Content = newRequestButton;
			filterGrid.Children.Add(newRequestView, 0, 0);

			var statusGrid = new Grid
			{
				ColumnSpacing = 10,
				VerticalOptions = LayoutOptions.Center
			};
			statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.2, GridUnitType.Star) });
			var statusLabelView = new ContentView
			{
				Content = new Label { Text = "Status", VerticalOptions = LayoutOptions.CenterAndExpand }
			};
			statusGrid.Children.Add(statusLabelView, 0, 0);

			var statusFrame = new Frame
			{
				Padding = new Thickness(10, 0, 10, 0),
				HasShadow = false,
				CornerRadius = 20,
				HeightRequest = 40
			};
			statusFrame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
			statusFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");
			var statusPicker = new CustomPicker
			{
				Title = "Status",
				HeightRequest = 40
			};
			Grid.SetColumn(statusPicker, 0);
			statusPicker.SetBinding(Picker.ItemsSourceProperty, "MissPunchStatus");
			statusPicker.SetBinding(Picker.SelectedItemProperty, "SelectedMissPunchStatus");
			statusPicker.SetDynamicResource(VisualElement.StyleProperty, "PickerStyle");
			statusPicker.SetValue(CustomPicker.ImageProperty, "arrow_down");
			statusFrame.Content = statusPicker;
			statusGrid.Children.Add(statusFrame, 1, 0);
			filterGrid.Children.Add(statusGrid, 1, 0);
			topLayout.Children.Add(filterGrid);

			rootGrid.Children.Add(topLayout, 0, 0);

			AppliReceivedListView = new FlowListView();
			var appliReceivedLoader = new AppliReceivedTemplateLoader { root = this };
			var appliReceivedTemplate = new DataTemplate(appliReceivedLoader.LoadDataTemplate);
			var appliReceivedGrid = CreateApplicationGrid("IsAppliReceivedView", LayoutOptions.Fill, AppliReceivedListView, "ShowEmptyAppliReceivedMessage", "AppliReceivedList", appliReceivedTemplate);
			rootGrid.Children.Add(appliReceivedGrid, 0, 1);

			MyAppliListView = new FlowListView();
			var myAppliLoader = new MyAppliTemplateLoader { root = this };
			var myAppliTemplate = new DataTemplate(myAppliLoader.LoadDataTemplate);
			var myAppliGrid = CreateApplicationGrid("IsMyAppliView", LayoutOptions.Start, MyAppliListView, "ShowEmptyMyAppliMessage", "MyAppliList", myAppliTemplate);
			rootGrid.Children.Add(myAppliGrid, 0, 1);

			Content = rootGrid;
		}

		private ContentView CreateTab(string text, string commandParameter, string selectedPath)
		{
			var tab = new ContentView { Padding = new Thickness(15) };
			var tap = new TapGestureRecognizer { CommandParameter = commandParameter };
			// The command comes from the binding context, and the tab's own key travels as the
			// parameter, so both tabs share one command.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleMissPunchAppliView");
			tab.GestureRecognizers.Add(tap);

			var label = new Label { Text = text };
			label.SetDynamicResource(Label.FontSizeProperty, "FontSize12");
			label.SetDynamicResource(VisualElement.StyleProperty, "ProfileSelectedTabLabel");
			// The label starts with the selected style, and this trigger swaps in the unselected
			// style while the bound flag reads False.
			var unselectedTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding(selectedPath), Value = "False" };
			unselectedTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = new Xamarin.Forms.Internals.DynamicResource("ProfileUnSelectedTabLabel") });
			unselectedTrigger.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = new Xamarin.Forms.Internals.DynamicResource("FontSize12") });
			label.Triggers.Add(unselectedTrigger);
			tab.Content = label;
			return tab;
		}

		/// <summary>
		/// Draws the 5-unit bar under a tab, blue when selected and transparent otherwise, filling
		/// the grid's second row.
		/// </summary>
		private BoxView CreateTabIndicator(string selectedPath)
		{
			var indicator = new BoxView
			{
				HeightRequest = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				CornerRadius = new CornerRadius(5, 5, 0, 0)
			};
			indicator.SetDynamicResource(VisualElement.BackgroundColorProperty, "BlueColor");
			var unselectedTrigger = new DataTrigger(typeof(BoxView)) { Binding = new Binding(selectedPath), Value = "False" };
			unselectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
			indicator.Triggers.Add(unselectedTrigger);
			return indicator;
		}

		private Label CreateHeaderLabel(string text)
		{
			var label = new Label { Text = text };
			label.SetDynamicResource(VisualElement.StyleProperty, "WhiteBoldLabel");
			label.SetDynamicResource(Label.FontSizeProperty, "FontSize14");
			return label;
		}

		/// <summary>
		/// Received uses Fill for its header and My Application uses Start, while everything else
		/// differs only by binding paths, list and template.
		/// </summary>
		private Grid CreateApplicationGrid(string visiblePath, LayoutOptions headerVerticalOptions, FlowListView listView, string emptyMessagePath, string itemsPath, DataTemplate itemTemplate)
		{
			var grid = new Grid();
			// Both section grids sit in row 1 of the root grid, so this binding decides which one
			// is seen.
			grid.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var header = new Grid
			{
				Padding = new Thickness(10),
				VerticalOptions = headerVerticalOptions
			};
			header.SetDynamicResource(VisualElement.BackgroundColorProperty, "TabBlueColor");
			// The weights 2:2:1:1:1.8 sum to 7.8, so each date column gets about 26% of the width
			// and each time column about 13%.
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.8, GridUnitType.Star) });
			header.Children.Add(CreateHeaderLabel("Application Date"), 0, 0);
			header.Children.Add(CreateHeaderLabel("Miss Punch Date"), 1, 0);
			header.Children.Add(CreateHeaderLabel("Time In"), 2, 0);
			header.Children.Add(CreateHeaderLabel("Time Out"), 3, 0);
			var viewLabel = CreateHeaderLabel("View");
			viewLabel.HorizontalOptions = LayoutOptions.Center;
			header.Children.Add(viewLabel, 4, 0);
			grid.Children.Add(header, 0, 0);

			// The list and the No Data Found message bind to the same flag, inverted here, so one
			// hides whenever the other shows in the same row.
			listView.SetBinding(VisualElement.IsVisibleProperty, new Binding(emptyMessagePath, converter: new InverseBooleanConverter()));
			listView.SetBinding(FlowListView.FlowItemsSourceProperty, itemsPath);
			listView.BackgroundColor = Color.Transparent;
			listView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
			listView.HasUnevenRows = true;
			// A single flow column makes the FlowListView lay items out as a plain vertical list.
			listView.FlowColumnCount = 1;
			listView.SeparatorVisibility = SeparatorVisibility.None;
			listView.FlowColumnTemplate = itemTemplate;
			grid.Children.Add(listView, 0, 1);

			var emptyLayout = new StackLayout { VerticalOptions = LayoutOptions.Start };
			emptyLayout.SetBinding(VisualElement.IsVisibleProperty, emptyMessagePath);
			emptyLayout.Children.Add(new Label
			{
				Text = "No Data Found",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center
			});
			grid.Children.Add(emptyLayout, 0, 1);
			return grid;
		}
	}
}
