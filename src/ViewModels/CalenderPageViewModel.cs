/*
 * Backs a month calendar of attendance. Init reads a navigation dictionary for the month's start
 * and end dates and the attendance details, and turns each working-status entry into a colored
 * SpecialDate. When a day is tapped, DateChosen looks that day up in the same details, and setting
 * SelectedDate shows or hides the detail section. All dates travel as "dd/MM/yyyy" text and are
 * parsed with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using XamForms.Controls;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class CalenderPageViewModel : ViewModel
    {
        /// <summary>
        /// The collection is replaced whole, never changed in place, so each load raises a single
        /// property change for the calendar.
        /// </summary>
        private ObservableCollection<SpecialDate> attendances;
        public ObservableCollection<SpecialDate> Attendances
        {
            get => attendances;
            set
            {
                attendances = value;
                OnPropertyChanged(nameof(Attendances));
            }
        }

        private DateTime _date;
        public DateTime Date { get => _date; set { _date = value; OnPropertyChanged(nameof(Date)); } }

        /// <summary>
        /// Holds the month's end_date, just as Date holds its start_date.
        /// </summary>
        private DateTime _lastDate;

        public DateTime LastDate
        {
            get => _lastDate;
            set
            {
                _lastDate = value;
                OnPropertyChanged(nameof(LastDate));
            }
        }

        private AttendenceModel _details;
        public AttendenceModel Details
        {
            get => _details; set
            {
                _details = value;
                OnPropertyChanged(nameof(Details));
            }
        }

        private bool _showDetailsSection;
        public bool ShowDetailSection { get => _showDetailsSection; set { _showDetailsSection = value; OnPropertyChanged(nameof(ShowDetailSection)); } }

        private WorkingStatusModel _selectedDate;
        public WorkingStatusModel SelectedDate
        {
            get => _selectedDate;
            set
            {
                _selectedDate = value;
                OnPropertyChanged(nameof(SelectedDate));

                // A day without an entry hides the detail section.
                ShowDetailSection = value != null;
            }
        }


        /// <summary>
        /// The getter builds a new command object every time it is read.
        /// </summary>
        public ICommand DateChosen => new RelayCommandWithArgsAsync<DateTime>(async (arg) =>
        {
            // Matching is by exact text, so list dates must be zero-padded "dd/MM/yyyy" (day 5
            // becomes "05"), with slashes whatever the device culture.
            var CurrentSelectedDate = arg.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // If a date appears more than once, the first entry wins. Without details (the
            // attendance request failed) no day matches.
            var selectedDay = Details?.WorkingStatusList.FirstOrDefault(x => x.Date == CurrentSelectedDate);
            if (selectedDay != null)
            {

                SelectedDate = selectedDay;
            }
            else
            {
                SelectedDate = null;
            }
        }, this, null);

        public CalenderPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {

        }

        public override void Init(object args)
        {
            base.Init(args);
            // A null argument gives null here and both lookups below are skipped. Any other type
            // than this dictionary throws InvalidCastException.
            var values = (Dictionary<string, Object>)args;


            if (values != null && values.ContainsKey("SelectedMonth"))
            {
                var data = (MonthsModel)values["SelectedMonth"];

                if (data != null)
                {
                    // ParseExact throws FormatException unless the text is exactly two-digit day,
                    // two-digit month and four-digit year, so "5/3/2024" is rejected.
                    Date = DateTime.ParseExact(data.start_date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    LastDate = DateTime.ParseExact(data.end_date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
            if (values != null && values.ContainsKey("Details"))
            {
                var data = (AttendenceModel)values["Details"];
                // Details is set even when null; DateChosen then matches no day.
                Details = data;
                if (data != null)
                {
                    // The entries are parsed into a temporary list first. If one date is
                    // malformed, the exception is thrown before Attendances is replaced, and the
                    // old marks stay.
                    ObservableCollection<SpecialDate> TempAttendances = new ObservableCollection<SpecialDate>();
                    foreach (var item in data.WorkingStatusList)
                    {
                        // Each entry marks its day with the color of its status and lets the user
                        // select it, so tapping the day can reach DateChosen.
                        TempAttendances.Add(new SpecialDate(DateTime.ParseExact(item.Date, "dd/MM/yyyy", CultureInfo.InvariantCulture))
                        {
                            BackgroundColor = GetColor(item.workingStatus),
                            Selectable = true
                        });
                    }
                    Attendances = new ObservableCollection<SpecialDate>(TempAttendances);

                }
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
        }


        /// <summary>
        /// Maps a status code to a mark color. Five leave codes share blue, and any other code,
        /// including null, falls back to green.
        /// </summary>
        private Color GetColor(string status)
        {
            Color color = Color.Green;
            switch (status)
            {
                case "AB":
                    color = Color.Red;
                    break;
                case "WO":
                    color = Color.Yellow;
                    break;
                case "LWP":
                    color = Color.OrangeRed;
                    break;
                case "HD":
                    color = Color.SkyBlue;
                    break;
                case "PL":
                case "SL":
                case "ML":
                case "EL":
                case "CO":
                    color = Color.Blue;
                    break;
            }
            return color;
        }

    }
}
