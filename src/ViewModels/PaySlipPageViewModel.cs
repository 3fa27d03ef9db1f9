/*
 * Lists the months for which payslips exist and shows the payslip for the selected month. On each
 * appearance BindData fetches the month list using company details only, selects the first month
 * and calls BindPaySlipDetails. That method sends the employee id and month id and sets
 * PayslipDetail from the reply. PaySlipCommand runs BindPaySlipDetails again for whatever
 * SelectedPaySlipMonth holds, because changing the selection alone loads nothing.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using HRMSApp.ViewModels.Base;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.Models;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Essentials;
using HRMSApp.Assets.Helpers;

namespace HRMSApp.ViewModels
{
    public class PaySlipPageViewModel : ViewModel
    {
        #region Properties
        INavigationService _navigationService { get; }
        CustomProxy _customProxy { get; }

        public Page PaySlipPage { get; set; }

        private EmployeePayslip _payslipDetail;
        public EmployeePayslip PayslipDetail
        {
            get => _payslipDetail;
            set
            {
                _payslipDetail = value;
                OnPropertyChanged(nameof(PayslipDetail));
            }
        }

        private ObservableCollection<PayslipMonthModel> _paySlipMonths = new ObservableCollection<PayslipMonthModel>();
        public ObservableCollection<PayslipMonthModel> PaySlipMonths
        {
            get => _paySlipMonths;
            set
            {
                _paySlipMonths = value;
                OnPropertyChanged(nameof(PaySlipMonths));
            }
        }

        /// <summary>
        /// Setting this does not load a payslip; loading waits for PaySlipCommand or the next
        /// BindData run.
        /// </summary>
        private PayslipMonthModel _selectedPaySlipMonth;
        public PayslipMonthModel SelectedPaySlipMonth
        {
            get => _selectedPaySlipMonth;
            set
            {
                _selectedPaySlipMonth = value;
                OnPropertyChanged(nameof(SelectedPaySlipMonth));
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// BindPaySlipDetails is not awaited, so the command finishes before the payslip loads. Its
        /// errors are caught inside that method.
        /// </summary>
        public ICommand PaySlipCommand => new RelayCommandWithArgsAsync<string>(async arg =>
        {
            BindPaySlipDetails();
        }, this);
        #endregion
        #region Constructor
        public PaySlipPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
        }
        #endregion
        #region Methods
        public override async void Init(object args)
        {
            base.Init(args);
            Title = "PAY SLIP";
        }
        public override void OnAppearing()
        {
            base.OnAppearing();
            // BindData is not awaited, so OnAppearing returns while the months are still loading.
            BindData();
        }

        public async Task BindData()
        {
            try
            {
                // Reset first, so a null, failed or data-less response leaves an empty list and,
                // below, a null selection.
                PaySlipMonths = new ObservableCollection<PayslipMonthModel>();

                // The month request carries only the company code and id, with no employee id.
                EmployeePayslipRequest employeePayslipRequest = new EmployeePayslipRequest();
                employeePayslipRequest.CompanyCode = Settings.UserDetails.CompanyCode;
                employeePayslipRequest.CompanyID = Settings.UserDetails.CompanyId;
                // This loader covers only the month fetch and is disposed before the payslip fetch
                // starts.
                using (var dialogLoader = UserDialogs.Instance.Loading("Loading...."))
                {
                    var response = await CustomProxy.GetMonthList(employeePayslipRequest);
                    if (response is null)
                    {
                    }
                    else
                    {
                        if (response.Result == true)
                        {
                            if (response.Data != null)
                            {
                                PaySlipMonths = new ObservableCollection<PayslipMonthModel>(response.Data);
                            }
                        }
                    }
                }
                // On an empty list this is null, and BindPaySlipDetails then returns without
                // sending a request.
                SelectedPaySlipMonth = PaySlipMonths.FirstOrDefault();
                // Not awaited; it shows its own loader and catches its own errors, so BindData's
                // catch never sees them.
                BindPaySlipDetails();
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        public async Task BindPaySlipDetails()
        {
            try
            {
                // Returns before PayslipDetail is cleared, so with no month selected an earlier
                // payslip stays on screen.
                if (SelectedPaySlipMonth is null)
                {
                    return;
                }
                else
                {
                    EmployeePayslipRequest employeePayslipRequest = new EmployeePayslipRequest();
                    employeePayslipRequest.CompanyCode = Settings.UserDetails.CompanyCode;
                    employeePayslipRequest.EmployeeID = Settings.UserDetails.EmployeeId;
                    employeePayslipRequest.CompanyID = Settings.UserDetails.CompanyId;
                    // Only the month's Id goes into the request, paired with the signed-in
                    // employee's id.
                    employeePayslipRequest.MonthID = SelectedPaySlipMonth.Id;
                    // Cleared first, so a failed request shows no payslip rather than the previous
                    // month's.
                    PayslipDetail = null;
                    using (var dialogLoader = UserDialogs.Instance.Loading("Loading...."))
                    {
                        var response = await CustomProxy.GetEmployeePayslip(employeePayslipRequest);
                        if (response is null)
                        {
                        }
                        else
                        {
                            if (response.Result == true)
                            {
                                // PayslipDetail is set only on success with data. Otherwise no
                                // payslip is shown.
                                if (response.Data != null)
                                {
                                    PayslipDetail = response.Data;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception here can leave PayslipDetail null, because it was cleared before
                // the request.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
        #endregion
    }
}
