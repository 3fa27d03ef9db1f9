/*
 * Builds the leave application detail page in code as a scrolling stack of two-column rows: a
 * caption on the left and rounded frames on the right, bound under LeaveAppliDetails on the
 * binding context. Data triggers on LeaveType swap the From/To rows for Leave Date and time rows
 * when it equals "Short Leave". Accept and Reject share ViewApplicationCommand, passing "1" or
 * "0".
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Assets;
using HRMSApp.Models;
using HRMSApp.Services;

namespace HRMSApp.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LeaveApplicationDetailPage : HRMSApp.Pages.Base.CustomPage
	{
		/// <summary>
		/// Used as a binding StringFormat, so dates show as day/month/year.
		/// </summary>
		private const string DateFormat = "{0:dd/MM/yyyy}";
		private const string ShortLeave = "Short Leave";

		public LeaveApplicationDetailPage()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SetBinding(Page.TitleProperty, "Title");

			var scrollView = new ScrollView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			var stack = new StackLayout
			{
				Spacing = 10d,
				Padding = new Thickness(10d),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			// Application date
			var applicationDateGrid = CreateDetailGrid("Application Date");
			AddValueField(applicationDateGrid, "LeaveAppliDetails.LeaveAppDate", DateFormat, 0);
			stack.Children.Add(applicationDateGrid);

			// Leave date, shown for short leaves only
			var leaveDateGrid = CreateDetailGrid("Leave Date");
			leaveDateGrid.IsVisible = false;
			AddShortLeaveTrigger(leaveDateGrid, true);
			AddValueField(leaveDateGrid, "LeaveAppliDetails.FromDate", DateFormat, 0);
			stack.Children.Add(leaveDateGrid);

			var employeeCodeGrid = CreateDetailGrid("Employee Code");
			AddValueField(employeeCodeGrid, "LeaveAppliDetails.Emp_Code", null, 0);
			stack.Children.Add(employeeCodeGrid);

			var employeeNameGrid = CreateDetailGrid("Employee Name");
			AddValueField(employeeNameGrid, "LeaveAppliDetails.EmployeeName", null, 0);
			stack.Children.Add(employeeNameGrid);

			var approverGrid = CreateDetailGrid("Approver");
			AddValueField(approverGrid, "LeaveAppliDetails.Approver", null, 0);
			stack.Children.Add(approverGrid);

			var leaveTypeGrid = CreateDetailGrid("Leave Type");
			AddValueField(leaveTypeGrid, "LeaveAppliDetails.LeaveType", null, 0);
			stack.Children.Add(leaveTypeGrid);

			// From / To, hidden for short leaves
			var fromGrid = CreateDetailGrid("From");
			AddShortLeaveTrigger(fromGrid, false);
			AddValueField(fromGrid, "LeaveAppliDetails.FromDate", DateFormat, 0);
			AddValueField(fromGrid, "LeaveAppliDetails.FirstHalf", null, 1);
			stack.Children.Add(fromGrid);

			var toGrid = CreateDetailGrid("To");
			AddShortLeaveTrigger(toGrid, false);
			AddValueField(toGrid, "LeaveAppliDetails.ToDate", DateFormat, 0);
			AddValueField(toGrid, "LeaveAppliDetails.SecondHalf", null, 1);
			stack.Children.Add(toGrid);

			// Time From / Time To, shown for short leaves only
			var timeFromGrid = CreateDetailGrid("Time From");
			timeFromGrid.IsVisible = false;
			AddShortLeaveTrigger(timeFromGrid, true);
			AddValueField(timeFromGrid, "LeaveAppliDetails.TimeFrom", null, 0);
			stack.Children.Add(timeFromGrid);

			var timeToGrid = CreateDetailGrid("Time To");
			timeToGrid.IsVisible = false;
			AddShortLeaveTrigger(timeToGrid, true);
			AddValueField(timeToGrid, "LeaveAppliDetails.TimeTo", null, 0);
			stack.Children.Add(timeToGrid);

			var daysGrid = CreateDetailGrid("Days");
			AddValueField(daysGrid, "LeaveAppliDetails.Days", null, 0);
			stack.Children.Add(daysGrid);

			// Remarks
			var remarksGrid = CreateDetailGrid("Remarks");
			var remarksStack = new StackLayout
			{
				Padding = new Thickness(10d),
				MinimumHeightRequest = 40d,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			remarksStack.Children.Add(CreateValueLabel("LeaveAppliDetails.Remarks", null));
			var remarksFrame = CreateValueFrame(remarksStack, 0);
			remarksGrid.Children.Add(remarksFrame);
			stack.Children.Add(remarksGrid);

			// Accept / Reject
			var buttonGrid = new Grid
			{
				RowSpacing = 0d,
				ColumnSpacing = 15d,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End
			};
			buttonGrid.SetBinding(VisualElement.IsVisibleProperty, "ViewAcceptRejectButton");

			var acceptButton = CreateActionButton("Accept", "1", "BlueButton", 0);
			buttonGrid.Children.Add(acceptButton);

			var rejectButton = CreateActionButton("Reject", "0", "BlueBorderButton", 1);
			buttonGrid.Children.Add(rejectButton);

			stack.Children.Add(buttonGrid);

			scrollView.Content = stack;
			Content = scrollView;
		}

		private static Grid CreateDetailGrid(string caption)
		{
			var grid = new Grid();
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
			// A 1 : 1.2 star split gives the value column 1.2/2.2, about 55% of the width.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.2d, GridUnitType.Star) });

			var captionLabel = new Label
			{
				Text = caption,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(captionLabel, 0);
			Grid.SetRow(captionLabel, 0);
			grid.Children.Add(captionLabel);

			return grid;
		}

		private static void AddShortLeaveTrigger(Grid grid, bool visible)
		{
			// While LeaveType equals ShortLeave the setter applies; otherwise the grid's own
			// IsVisible holds, which is why short-leave-only rows start hidden.
			var trigger = new DataTrigger(typeof(Grid))
			{
				Binding = new Binding("LeaveAppliDetails.LeaveType"),
				Value = ShortLeave
			};
			trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = visible });
			grid.Triggers.Add(trigger);
		}

		private static void AddValueField(Grid grid, string path, string stringFormat, int row)
		{
			var frame = CreateValueFrame(CreateValueLabel(path, stringFormat), row);
			// Fixed height suits single-line values; the remarks frame skips this helper so it can
			// grow.
			frame.HeightRequest = 40d;
			grid.Children.Add(frame);
		}

		private static Label CreateValueLabel(string path, string stringFormat)
		{
			var label = new Label { VerticalOptions = LayoutOptions.Center };
			// A null stringFormat shows the bound value unformatted.
			label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
			return label;
		}

		private static Frame CreateValueFrame(View content, int row)
		{
			var frame = new Frame
			{
				Padding = new Thickness(10d, 0d, 10d, 0d),
				HasShadow = false,
				CornerRadius = 20f
			};
			Grid.SetColumn(frame, 1);
			Grid.SetRow(frame, row);
			frame.SetDynamicResource(Frame.BorderColorProperty, "BlueColor");
			frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "White");
			frame.Content = content;
			return frame;
		}

		private static Button CreateActionButton(string text, string commandParameter, string styleKey, int column)
		{
			var button = new Button
			{
				Padding = new Thickness(0d),
				CommandParameter = commandParameter,
				HeightRequest = 40d,
				CornerRadius = 20,
				Text = text
			};
			Grid.SetRow(button, 0);
			Grid.SetColumn(button, column);
			button.SetBinding(Button.CommandProperty, "ViewApplicationCommand");
			button.SetDynamicResource(VisualElement.StyleProperty, styleKey);
			return button;
		}
	}
}
