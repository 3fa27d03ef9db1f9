// Stand-in for the XamForms.Controls.Calendar package, which the registry does not serve.
// Only what CalenderPage uses: a calendar view holding its special (coloured) dates and the
// command run when a day is tapped. Nothing is drawn; the phone stand-in lists the dates.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    /// <summary>
    /// A day shown with its own colour.
    /// </summary>
    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }

        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Whether tapping the day selects it.
        /// </summary>
        public bool Selectable { get; set; }
    }

    /// <summary>
    /// A month calendar. Tapping a day runs DateCommand with that day's DateTime.
    /// </summary>
    public class Calendar : View
    {
        public static readonly BindableProperty SpecialDatesProperty =
            BindableProperty.Create(nameof(SpecialDates), typeof(IEnumerable<SpecialDate>), typeof(Calendar), null);

        public static readonly BindableProperty DateCommandProperty =
            BindableProperty.Create(nameof(DateCommand), typeof(ICommand), typeof(Calendar), null);

        public static readonly BindableProperty StartDateProperty =
            BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(Calendar), DateTime.Today);

        public IEnumerable<SpecialDate> SpecialDates
        {
            get => (IEnumerable<SpecialDate>)GetValue(SpecialDatesProperty);
            set => SetValue(SpecialDatesProperty, value);
        }

        public ICommand DateCommand
        {
            get => (ICommand)GetValue(DateCommandProperty);
            set => SetValue(DateCommandProperty, value);
        }

        /// <summary>
        /// The month shown first.
        /// </summary>
        public DateTime StartDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        public Thickness Padding { get; set; }

        public bool ShowNumberOfWeek { get; set; }

        public bool TitleRightArrowIsVisible { get; set; } = true;

        public bool TitleLeftArrowIsVisible { get; set; } = true;

        public Color SelectedBorderColor { get; set; }

        public Color DisabledBorderColor { get; set; }

        public int SelectedBorderWidth { get; set; }

        /// <summary>
        /// The host calls this when the user taps a day: DateCommand runs with it.
        /// </summary>
        public void TapDate(DateTime date)
        {
            if (DateCommand != null && DateCommand.CanExecute(date.Date))
                DateCommand.Execute(date.Date);
        }
    }
}
