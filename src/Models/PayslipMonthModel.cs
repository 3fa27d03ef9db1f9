/*
 * Payslip months identified by Id and Name, and a response that lists them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace HRMSApp.Models
{
    public class PayslipMonthModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }

        /// <summary>
        /// Parses Name as "MMM-yyyy" with the invariant culture, then writes the first and last day
        /// of that month as dd/MM/yyyy. DaysInMonth gives the end day, for example 29 for a
        /// leap-year February and 31 for December. If parsing fails, the exception is caught and
        /// ignored, and both dates keep their previous values.
        /// </summary>
        public void SetupDates()
        {
            try
            {
                var date = DateTime.ParseExact(Name, "MMM-yyyy", CultureInfo.InvariantCulture);

                start_date = new DateTime(date.Year, date.Month, 1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                end_date = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
        } 
    }

    public class PayslipMonthResponse : CommonResponse
    {
        public PayslipMonthResponse()
        {
            Data = new List<PayslipMonthModel>();
        }
        public List<PayslipMonthModel> Data { get; set; }
    }
}
