/*
 * Payslip request and response shapes. The response's EmployeePayslip groups employee summary rows
 * with lists of earnings and deductions. Amounts are strings; only rate is numeric.
 * employeeDetails exposes the first employee row directly.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class EmployeePayslipRequest
    {
        public string CompanyCode { get; set; }
        public int CompanyID { get; set; }
        public int MonthID { get; set; }
        public int EmployeeID { get; set; }
    }
    /// <summary>
    /// Money fields such as grosssalary, totaldeduction and netpay are strings, so any arithmetic
    /// on them needs parsing first.
    /// </summary>
    public class Employee
    {
        public string employeeid { get; set; }
        public string id { get; set; }
        public string bankname { get; set; }
        public string grosssalary { get; set; }
        public string totaldeduction { get; set; }
        public string netpay { get; set; }
        public string paymentmode { get; set; }
        public string bankacno { get; set; }
    }

    public class Earning
    {
        public string code { get; set; }
        public string key { get; set; }
        public string value { get; set; }
        /// <summary>
        /// Earning and Deduction have the same members; leave is typed object and holds whatever
        /// value is assigned.
        /// </summary>
        public object leave { get; set; }
        public double rate { get; set; }
    }

    public class Deduction
    {
        public string code { get; set; }
        public string key { get; set; }
        public string value { get; set; }
        public object leave { get; set; }
        public double rate { get; set; }
    }

    public class EmployeePayslip
    {
        public List<Employee> employee { get; set; }
        public List<Earning> earnings { get; set; }
        public List<Deduction> deductions { get; set; }

        /// <summary>
        /// Returns null when the list is null, empty or starts with a null item; otherwise it
        /// returns employee[0], so with a two-row list the second row is never exposed here.
        /// </summary>
        public Employee employeeDetails { get { if (employee == null || employee.Count <= 0 || employee[0] == null) { return null; } return employee[0]; } }
    }

    public class EmployeePayslipResponse : CommonResponse
    {
        public EmployeePayslip Data { get; set; }
    }
}
