/*
 * Loads the signed-in employee's profile and shows it as eleven tabs, with one subview for the
 * selected tab. OnAppearing starts BindData only while IsLoaded is false. BindData builds the tab
 * list, selects the first tab and calls BindProfileData. BindProfileData fetches the profile using
 * ids from the saved user details, stores it in ProfileDetail, rebuilds the three flat title/value
 * lists and then selects the first tab again. Selecting a tab updates IsSelected on every tab,
 * scrolls the page's horizontal list, and has AddLayout replace the contents of the page's
 * "ProfileContainer" layout with a new subview bound to that tab's data. MyProfilePage must be set
 * before any tab is selected, because the command and AddLayout look up named elements on it.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using HRMSApp.Assets.Controls;
using HRMSApp.Models;
using HRMSApp.Pages.Subviews;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class MyProfilePageViewModel : ViewModel
    {
        /// <summary>
        /// Guards the one-time load in OnAppearing. It is set true once loading has been started,
        /// and set back to false by BindProfileData's failure paths so that the next appearance
        /// loads again.
        /// </summary>
        bool _isLoaded;
        /// <summary>
        /// The last profile returned by the server. The three Bind methods read it, and AddLayout
        /// binds the remaining tabs straight to its collections.
        /// </summary>
        Profile _profileDetail;

        INavigationService _navigationService { get; }

        CustomProxy _customProxy { get; }
        /// <summary>
        /// Page searched by name for "CategoryListView" and "ProfileContainer". It has to be
        /// assigned before ChangeCategoryCommand or AddLayout runs.
        /// </summary>
        public Page MyProfilePage { get; set; }

        ObservableCollection<TabsModel> _tabList = new ObservableCollection<TabsModel>();
        /// <summary>
        /// Replaced as a whole in BindData, so the setter's change notification is what makes
        /// bindings pick up the new tabs.
        /// </summary>
        public ObservableCollection<TabsModel> TabList
        {
            get => _tabList;
            set
            {
                _tabList = value;
                OnPropertyChanged(nameof(TabList));
            }
        }

        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                OnPropertyChanged(nameof(IsLoaded));
            }
        }

        public Profile ProfileDetail
        {
            get => _profileDetail;
            set
            {
                _profileDetail = value;
                OnPropertyChanged(nameof(ProfileDetail));
            }
        }

        ObservableCollection<ProfileDisplayModel> _masterDetailsList = new ObservableCollection<ProfileDisplayModel>();
        /// <summary>
        /// Rebuilt as a new collection on every BindMasterDetails call rather than cleared.
        /// AddLayout hands the instance that is current at that moment to the subview, so a view
        /// built before a rebuild keeps showing the old collection until the tab is selected again.
        /// </summary>
        public ObservableCollection<ProfileDisplayModel> MasterDetailsList
        {
            get => _masterDetailsList;
            set
            {
                _masterDetailsList = value;
                OnPropertyChanged(nameof(MasterDetailsList));
            }
        }

        ObservableCollection<ProfileDisplayModel> _personalDetailsList = new ObservableCollection<ProfileDisplayModel>();

        public ObservableCollection<ProfileDisplayModel> PersonalDetailsList
        {
            get => _personalDetailsList;
            set
            {
                _personalDetailsList = value;
                OnPropertyChanged(nameof(PersonalDetailsList));
            }
        }

        ObservableCollection<ProfileDisplayModel> _passportDetailsList = new ObservableCollection<ProfileDisplayModel>();

        public ObservableCollection<ProfileDisplayModel> PassportDetailsList
        {
            get => _passportDetailsList;
            set
            {
                _passportDetailsList = value;
                OnPropertyChanged(nameof(PassportDetailsList));
            }
        }

        public ICommand PunchAttendanceCommand => new RelayCommandWithArgsAsync<string>(async arg => { }, this);

        /// <summary>
        /// Every read of this property creates a new command. A non-TabsModel argument becomes null
        /// through the as cast, and nothing happens.
        /// </summary>
        public ICommand ChangeCategoryCommand => new RelayCommandWithArgsAsync<dynamic>(async arg =>
        {
            var argsItem = arg as TabsModel;
            if (argsItem != null)
            {
                // All is used here as a loop: the lambda always returns true, so every tab is
                // visited. Each tab whose Id matches is marked selected and every other tab is
                // cleared.
                TabList.All(s =>
                {
                    if (s.Id == argsItem.Id)
                    {
                        s.IsSelected = true;

                        // This lookup and scroll run while the loop is still going, so tabs that
                        // come after this one have not yet had IsSelected cleared at this point.
                        var list = MyProfilePage.FindByName<HorizontalList>("CategoryListView");
                        list.ScrollToSelectedItem();
                        // The tab's Name is the key AddLayout switches on, so it must equal a case
                        // label exactly, e.g. "MASTER DETAILS".
                        AddLayout(s.Name);
                    }
                    else
                    {
                        s.IsSelected = false;
                    }

                    return true;
                });
            }

        }, this);

        /// <summary>
        /// Handed to every document row in AddLayout. A null argument returns at once; a non-null
        /// argument that is not a Document makes the cast throw.
        /// </summary>
        public ICommand OpenFileTapCommand => new RelayCommandWithArgsAsync<dynamic>(async arg =>
        {
            // The loading dialog is disposed when the using block ends, which also covers the
            // early return on null.
            using (UserDialogs.Instance.Loading("Loading...."))
            {
                var arguments = (Document) arg;
                if (arguments == null) return;

                // FilePath must be an absolute URI string; a relative or malformed path makes the
                // Uri constructor throw.
                Device.OpenUri(new Uri(arguments.FilePath));
            }
        }, this);

        public MyProfilePageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
        }

        public override async void Init(object args)
        {
            base.Init(args);

            // The title is set after base.Init runs.
            Title = "MY PROFILE";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // BindData is started without being awaited and IsLoaded is set right after, so a
            // second appearance while the fetch is still pending does not start another load.
            if (!IsLoaded)
            {
                _ = BindData();
                IsLoaded = true;
            }
        }

        /// <summary>
        /// The Name values here must match AddLayout's case labels character for character,
        /// including "ACHIVEMENTS". The order of the tabs is the order shown in the list.
        /// </summary>
        public async Task BindData()
        {
            try
            {
                var list = new ObservableCollection<TabsModel>();
                list.Add(new TabsModel { Id=1, Name = "MASTER DETAILS" });
                list.Add(new TabsModel { Id=2, Name = "PERSONAL DETAILS" });
                list.Add(new TabsModel { Id=3, Name = "PASSPORT DETAILS" });
                list.Add(new TabsModel { Id=4, Name = "QUALIFICATION" });
                list.Add(new TabsModel { Id=5, Name = "FAMILY MEMBERS" });
                list.Add(new TabsModel { Id=6, Name = "WORK EXPERIENCE" });
                list.Add(new TabsModel { Id=7, Name = "DOCUMENT ATTACHMENT" });
                list.Add(new TabsModel { Id=8, Name = "HOBBIES" });
                list.Add(new TabsModel { Id=9, Name = "ACHIVEMENTS" });
                list.Add(new TabsModel { Id=10, Name = "SKILLS" });
                list.Add(new TabsModel { Id=11, Name = "MEDICAL INSURANCE" });

                TabList = new ObservableCollection<TabsModel>(list);
                // The list always holds eleven tabs at this point, so FirstOrDefault returns the
                // "MASTER DETAILS" tab and cannot be null.
                TabList.FirstOrDefault().IsSelected = true;
                // BindProfileData is async void and is not awaited. BindData finishes before the
                // profile arrives, and errors from the fetch are handled inside BindProfileData,
                // not by this catch.
                BindProfileData();
            }
            catch (Exception ex)
            {
            }
        }

        public async void BindProfileData()
        {
            try
            {
                // Only the company code, company id and employee id from the saved user details
                // are sent. They identify whose profile is returned.
                var param = new EmployeePayslipRequest();
                param.CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode;
                param.CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId;
                param.EmployeeID = Assets.Helpers.Settings.UserDetails.EmployeeId;

                // The dialog stays up for the server call and for the rebinding that follows. It
                // is disposed even when an exception jumps to the catch.
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var result = await CustomProxy.GetMyProfile(param);
                    // On a failed call or missing data, ProfileDetail keeps its previous value. On
                    // first load that value is null. The Bind methods then fail inside their own
                    // try blocks, and their lists keep what they held before. The user is told, and
                    // the next appearance loads again.
                    if (result != null && result.Result && result.Data != null)
                    {
                        ProfileDetail = result.Data;
                    }
                    else
                    {
                        IsLoaded = false;
                        ShowResponseMessage(result);
                    }

                    // These run whether or not the fetch succeeded, so on failure they work from
                    // whatever ProfileDetail already held.
                    BindMasterDetails();
                    BindPersonalDetails();
                    BindPassportDetails();

                    // Shows the "MASTER DETAILS" view built from the lists just rebuilt, so every
                    // completed load ends on the first tab.
                    ChangeCategoryCommand.Execute(TabList.FirstOrDefault());
                }

            }
            catch (Exception ex)
            {
                // Any exception from the fetch or from selecting a tab resets IsLoaded, so the
                // page tries again the next time it appears.
                IsLoaded = false;
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
        /// <summary>
        /// Builds the master tab's rows in display order. If ProfileDetail is null, the first
        /// access throws and the catch leaves the list as it was before this call.
        /// </summary>
        public void BindMasterDetails()
        {
            try
            {

                // Each nullable date becomes invariant "dd/MM/yyyy" text, e.g. 5 March 2021 gives
                // "05/03/2021"; a null date gives an empty string.
                var DOC = ProfileDetail.DOC.HasValue ? ProfileDetail.DOC.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : string.Empty;
                var DOJ = ProfileDetail.DOJ.HasValue ? ProfileDetail.DOJ.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : string.Empty;
                var PFAppleDate = ProfileDetail.PFAppleDate.HasValue ? ProfileDetail.PFAppleDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : string.Empty;
                var DOL = ProfileDetail.DOL.HasValue ? ProfileDetail.DOL.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : string.Empty;

                // The new collection is assigned before any rows are added. If a later row throws,
                // the view keeps the rows added up to that point.
                MasterDetailsList = new ObservableCollection<ProfileDisplayModel>();
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Name", Description = ProfileDetail.Name });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Emp-code", Description = ProfileDetail.EmpCode });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Gender", Description = ProfileDetail.Gender });
                // Unlike the other dates, DOB uses the current culture's short date format and is
                // not blanked when unset.
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Date of Birth", Description = ProfileDetail.DOB.ToShortDateString() });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Father Name", Description = ProfileDetail.FatherName });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Spouse Name", Description = ProfileDetail.SpouseName });
                // The dates above are formatted with the same invariant "dd/MM/yyyy" pattern, so
                // DateTime.MinValue comes out as "01/01/0001". Such dates count as not set and
                // show blank. Keep the pattern and this literal in step, or unset dates will show
                // as year 1.
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Date of Confirmation", Description = DOC != "01/01/0001" ? DOC : string.Empty });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Date of Joining", Description = DOJ != "01/01/0001" ? DOJ : string.Empty });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "PF Applicable", Description = ProfileDetail.PFApply ? "Yes" : "No" });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "PF Appl. Date", Description = PFAppleDate != "01/01/0001" ? PFAppleDate : string.Empty });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "PF No.", Description = ProfileDetail.PFNo });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "PF UAN", Description = ProfileDetail.PFUAN });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "ESIC Applicable", Description = ProfileDetail.ESIC_Application ? "Yes" : "No" });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "ESIC NO", Description = ProfileDetail.ESIC_No });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "PAN NO", Description = ProfileDetail.PAN });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Aadhar", Description = ProfileDetail.Aadhar });
                // PTApplication is a nullable bool with three outcomes: null shows "-", true shows
                // "Yes" and false shows "No".
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "PT Application", Description = ProfileDetail.PTApplication == null ? "-" : ((bool)ProfileDetail.PTApplication ? "Yes" : "No") });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Branch", Description = ProfileDetail.BranchName });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "GRADE", Description = ProfileDetail.Grade });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Department", Description = ProfileDetail.Department });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Designation", Description = ProfileDetail.Designation });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Division", Description = ProfileDetail.Division });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Project", Description = ProfileDetail.Project });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Category", Description = ProfileDetail.Category });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Payment Mode", Description = ProfileDetail.PaymentMode });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Bank Name", Description = ProfileDetail.BankName });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Account No.", Description = ProfileDetail.AccountNo });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "IFSC Code", Description = ProfileDetail.IfscCode });
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Account Name", Description = ProfileDetail.AccountName });
                // Uses the same rule as the other dates: a null date or DateTime.MinValue shows
                // blank.
                MasterDetailsList.Add(new ProfileDisplayModel { Title = "Date of Leaving", Description = DOL != "01/01/0001" ? DOL : string.Empty });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// PersonalDetail is read without a null check. If it is null, the first row throws and the
        /// list stays the new, empty collection assigned just before.
        /// </summary>
        public void BindPersonalDetails()
        {
            try
            {
                PersonalDetailsList = new ObservableCollection<ProfileDisplayModel>();
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Present Address", Description = ProfileDetail.PersonalDetail.Address1 });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Permanent Address", Description = ProfileDetail.PersonalDetail.Address2 });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Telephone", Description = ProfileDetail.PersonalDetail.Telephone });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Personal Mobile No", Description = ProfileDetail.PersonalDetail.PersonalMobileNo });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Official Mobile No", Description = ProfileDetail.PersonalDetail.OfficialMobileNo });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Email Personal", Description = ProfileDetail.PersonalDetail.EmailPersonal });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Email Official", Description = ProfileDetail.PersonalDetail.EmailOfficial });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "ESIC Dispensary", Description = ProfileDetail.PersonalDetail.ESICDispensary });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Emergency Contact Name", Description = ProfileDetail.PersonalDetail.EmergencyContactName });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Emergency Contact No.", Description = ProfileDetail.PersonalDetail.EmergencyContactNo });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Marital Status", Description = ProfileDetail.PersonalDetail.MartialStatus });
                // A null MarriageDate gives a null description instead of text.
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Marriage Date", Description = ProfileDetail.PersonalDetail.MarriageDate?.ToShortDateString() });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "No of Children", Description = ProfileDetail.PersonalDetail.NoOfChildren.ToString() });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Blood Group", Description = ProfileDetail.PersonalDetail.BloodGroup });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Height", Description = ProfileDetail.PersonalDetail.Height });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Weight", Description = ProfileDetail.PersonalDetail.Weight });
                PersonalDetailsList.Add(new ProfileDisplayModel { Title = "Spectacles", Description = ProfileDetail.PersonalDetail.Spectacles });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rows are built in a local list and assigned only after every row succeeds. On failure
        /// PassportDetailsList keeps its previous contents, unlike the other two Bind methods.
        /// </summary>
        public void BindPassportDetails()
        {
            try
            {
                var list = new ObservableCollection<ProfileDisplayModel>();
                list.Add(new ProfileDisplayModel { Title = "Passport Number", Description = ProfileDetail.Passport.PassportNo });
                list.Add(new ProfileDisplayModel { Title = "Passport Issue Date", Description = ProfileDetail.Passport.PassportIssueDate });
                list.Add(new ProfileDisplayModel { Title = "Passport Expiry Date", Description = ProfileDetail.Passport.PassportExpiryDate });
                list.Add(new ProfileDisplayModel { Title = "Passport Issue Place", Description = ProfileDetail.Passport.PassportPlaceOfIssue });
                list.Add(new ProfileDisplayModel { Title = "Vehicle Details", Description = ProfileDetail.Passport.VehicleDetails });
                list.Add(new ProfileDisplayModel { Title = "Driving Licence Number", Description = ProfileDetail.Passport.DrivingLicenseNo });
                list.Add(new ProfileDisplayModel { Title = "Driving License Issue Date", Description = ProfileDetail.Passport.DrivingLicenseIssueDate });
                list.Add(new ProfileDisplayModel { Title = "Driving License Expiry Date", Description = ProfileDetail.Passport.DrivingLicenseExpiryDate });
                list.Add(new ProfileDisplayModel { Title = "Has Two Wheeler", Description = ProfileDetail.Passport.TwoWheeler ? "Yes" : "No" });
                list.Add(new ProfileDisplayModel { Title = "Has Four Wheeler", Description = ProfileDetail.Passport.FourWheeler ? "Yes" : "No" });
                // Only this row guards PersonalDetail with ?.; the Passport rows are not guarded,
                // so a null Passport throws at the first row.
                list.Add(new ProfileDisplayModel { Title = "Marital Status", Description = ProfileDetail.PersonalDetail?.MartialStatus });
                list.Add(new ProfileDisplayModel { Title = "Drug Issue Date", Description = ProfileDetail.Passport.DrugIssueDate });
                list.Add(new ProfileDisplayModel { Title = "Drug Expiry Date", Description = ProfileDetail.Passport.DrugExpiryDate });


                // Assigning through the setter raises the change notification for the completed
                // list.
                PassportDetailsList = new ObservableCollection<ProfileDisplayModel>(list);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Clears the page's container and adds the single subview for the named tab. If the
        /// container cannot be found, the screen is left unchanged.
        /// </summary>
        public void AddLayout(string Name)
        {
            var profileContainer = MyProfilePage.FindByName<StackLayout>("ProfileContainer");
            // A new wrapper is made on every call, so each subview gets its own binding context
            // holding the list that is current at that moment.
            var profileDisplay = new ProfileDisplayList();
            if (profileContainer != null)
            {
                // Clearing first ensures only one tab's subview is shown at a time.
                profileContainer.Children.Clear();

                // A null name, or a name that matches no case, leaves the container empty.
                if (Name != null)
                {
                    switch (Name)
                    {
                        case "MASTER DETAILS":
                            profileDisplay.DisplayList = MasterDetailsList;
                            var masterdetailsview = new MasterDetailsView();
                            masterdetailsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(masterdetailsview);
                            break;
                        case "PERSONAL DETAILS":
                            profileDisplay.DisplayList = PersonalDetailsList;
                            var personaldetailsview = new PersonalDetailsView();
                            personaldetailsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(personaldetailsview);
                            break;
                        // The passport rows use the same view type as the personal tab, because
                        // both lists are flat title/value rows.
                        case "PASSPORT DETAILS":
                            profileDisplay.DisplayList = PassportDetailsList;
                            var passportdetailsview = new PersonalDetailsView();
                            passportdetailsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(passportdetailsview);
                            break;
                        case "QUALIFICATION":
                            // From here on the view binds straight to the server's collections on
                            // ProfileDetail, not to a copy built by this class; without a profile
                            // the view is empty.
                            profileDisplay.DisplayList = ProfileDetail?.Qualifications;
                            var qualificationdetailsview = new QualificationView();
                            qualificationdetailsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(qualificationdetailsview);
                            break;
                        case "FAMILY MEMBERS":
                            profileDisplay.DisplayList = ProfileDetail?.FamilyMembers;
                            var familymembersview = new FamilyMembersView();
                            familymembersview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(familymembersview);
                            break;
                        case "WORK EXPERIENCE":
                            profileDisplay.DisplayList = ProfileDetail?.WokingCompanies;
                            var workingCompaniesview = new WorkingCompaniesView();
                            workingCompaniesview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(workingCompaniesview);
                            break;
                        case "DOCUMENT ATTACHMENT":
                            // All is used as a loop to give every document the tap command before
                            // the list is bound. Each read of OpenFileTapCommand creates a new
                            // command, so each document gets its own instance.
                            ProfileDetail?.Documents.All(s =>
                            {
                                s.OpenFileTapCommand = OpenFileTapCommand;
                                return true;
                            });
                            profileDisplay.DisplayList = ProfileDetail?.Documents;
                            var documentsview = new DocumentsView();
                            documentsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(documentsview);
                            break;
                        case "HOBBIES":
                            profileDisplay.DisplayList = ProfileDetail?.Hobbies;
                            var hobbiesview = new HobbiesView();
                            hobbiesview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(hobbiesview);
                            break;
                        case "ACHIVEMENTS":
                            profileDisplay.DisplayList = ProfileDetail?.Achievements;
                            var achievementsview = new AchievementsView();
                            achievementsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(achievementsview);
                            break;
                        case "SKILLS":
                            profileDisplay.DisplayList = ProfileDetail?.Skills;
                            var skillsview = new SkillView();
                            skillsview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(skillsview);
                            break;
                        case "MEDICAL INSURANCE":
                            profileDisplay.DisplayList = ProfileDetail?.MedicalPolicies;
                            var medicalview = new MedicalPoliciesView();
                            medicalview.BindingContext = profileDisplay;
                            profileContainer.Children.Add(medicalview);
                            break;
                        // Unknown names add nothing, so the container stays empty after the clear
                        // above.
                        default:
                            break;
                    }
                }
            }
        }
    }
}
