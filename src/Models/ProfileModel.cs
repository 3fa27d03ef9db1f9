/*
 * Employee profile shape. Profile holds identity, statutory, job and bank fields, nested
 * PersonalDetail and Passport objects, and lists of qualifications, family members, past
 * employers, documents, skills, hobbies, achievements and medical policies. Date fields mix
 * DateTime, nullable DateTime and strings. DOJFormatted renders DOJ as text for display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace HRMSApp.Models
{
    public class PersonalDetail
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// PinCode and PinCodePer are typed object, so they hold whatever value is assigned,
        /// numeric or text, and need conversion before use.
        /// </summary>
        public object PinCode { get; set; }
        /// <summary>
        /// The fields ending in Per form a second address set parallel to Address1 through PinCode.
        /// </summary>
        public string Address1Per { get; set; }
        public string Address2Per { get; set; }
        public string CityPer { get; set; }
        public string StatePer { get; set; }
        public string CountryPer { get; set; }
        public object PinCodePer { get; set; }
        public string Telephone { get; set; }
        public string MartialStatus { get; set; }
        public string PersonalMobileNo { get; set; }
        /// <summary>
        /// MarriageDate is nullable, so an absent date stays null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? MarriageDate { get; set; }
        public string OfficialMobileNo { get; set; }
        /// <summary>
        /// NoOfChildren is a plain int, so a missing value reads as zero.
        /// </summary>
        public int NoOfChildren { get; set; }
        public string Religion { get; set; }
        public string EmailPersonal { get; set; }
        public string BloodGroup { get; set; }
        public string EmailOfficial { get; set; }
        public string Height { get; set; }
        public string ESICDispensary{ get; set; }
        public string Weight { get; set; }
        public string EmergencyContactName { get; set; }
        public string Spectacles { get; set; }
        public string EmergencyContactNo { get; set; }
    }
    public class Passport
    {
        public string PassportNo { get; set; }
        /// <summary>
        /// Passport, licence and drug dates are strings, not DateTime, so they stay exactly as
        /// assigned and need parsing before any comparison.
        /// </summary>
        public string PassportIssueDate { get; set; }
        public string PassportExpiryDate { get; set; }
        public string PassportPlaceOfIssue { get; set; }
        public string VehicleDetails { get; set; }
        public string DrivingLicenseNo { get; set; }
        public string DrivingLicenseIssueDate { get; set; }
        public string DrivingLicenseExpiryDate { get; set; }
        /// <summary>
        /// TwoWheeler and FourWheeler are independent flags, so both can be true at once.
        /// </summary>
        public bool TwoWheeler { get; set; }
        public bool FourWheeler { get; set; }
        public string DrugLicenseNo { get; set; }
        public string DrugIssueDate { get; set; }
        public string DrugExpiryDate { get; set; }
    }
    public class Profile
    {
        public int EmpId { get; set; }
        public string EmpCode { get; set; }
        public string CompanyCode { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// DOB is a non-nullable DateTime, unlike DOJ, DOC and DOL, so it always holds a value,
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime DOB { get; set; }
        public DateTime? DOJ { get; set; }
        /// <summary>
        /// Returns "-" when DOJ has no value; otherwise it gives a two-digit day and month and a
        /// four-digit year, so day 5 of month 3 renders as 05/03/ followed by the year. No culture
        /// is passed, so the slash becomes the current culture's date separator.
        /// </summary>
        public string DOJFormatted { get { if (!DOJ.HasValue) { return "-"; } return DOJ.Value.ToString("dd/MM/yyyy"); } }
        public DateTime? DOC { get; set; }
        public string FatherName { get; set; }
        public string SpouseName { get; set; }
        public string Photo { get; set; }
        public bool PFApply { get; set; }
        public DateTime? PFAppleDate { get; set; }
        public string PFNo { get; set; }
        public string PFUAN { get; set; }
        public bool ESIC_Application { get; set; }
        public string ESIC_No { get; set; }
        public string PAN { get; set; }
        public string Aadhar { get; set; }
        /// <summary>
        /// PTApplication is a nullable bool, so it can be true, false or unset, unlike PFApply and
        /// ESIC_Application.
        /// </summary>
        public bool? PTApplication { get; set; }
        public string BranchName { get; set; }
        public string Grade { get; set; }
        public string Department { get; set; }
        public string Designation { get; set; }
        public string Division { get; set; }
        public string CostCenter { get; set; }
        public string Project { get; set; }
        public string Category { get; set; }
        public string PaymentMode { get; set; }
        public string BankName { get; set; }
        public string AccountNo { get; set; }
        public string IfscCode { get; set; }
        public string AccountName { get; set; }
        public DateTime? DOL { get; set; }
        /// <summary>
        /// Approver is a string and Approver_id a separate int that reads zero when unset.
        /// </summary>
        public string Approver { get; set; }
        public int Approver_id { get; set; }
        public PersonalDetail PersonalDetail { get; set; }
        public Passport Passport { get; set; }
        /// <summary>
        /// None of these lists has an initializer, so each may be null until assigned; check before
        /// iterating.
        /// </summary>
        public List<Qualification> Qualifications { get; set; }
        public List<FamilyMember> FamilyMembers { get; set; }
        public List<WorkingCompany> WokingCompanies { get; set; }
        public List<Document> Documents { get; set; }
        public List<Skill> Skills { get; set; }
        public List<Hobbie> Hobbies { get; set; }
        public List<Achievement> Achievements { get; set; }
        public List<MedicalPolicy> MedicalPolicies { get; set; }
    }
    public class Qualification
    {
        public string QualificationName { get; set; }
        public string InstituteName { get; set; }
        public string BoardName { get; set; }
        public string MainSubjectName { get; set; }
        public string DivisionName { get; set; }
        /// <summary>
        /// Marks, passing year and weightage are strings, so numeric sorting or averaging needs
        /// parsing.
        /// </summary>
        public string MarksPercentage { get; set; }
        public string PassingYear { get; set; }
        public string Weightage { get; set; }
    }
    public class FamilyMember
    {
        public string NameFamily { get; set; }
        public string Relation { get; set; }
        /// <summary>
        /// DateOfBirth is a string here, unlike Profile.DOB.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string AddressFamily { get; set; }
        public string PhoneNoFamily { get; set; }
        public string EmailFamily { get; set; }
        /// <summary>
        /// The nominee and insurance fields are strings rather than bools.
        /// </summary>
        public string GartutiyNominee { get; set; }
        public string PFNominee { get; set; }
        public string PensionNominee { get; set; }
        public string MedicalInsurance { get; set; }
        public string MedicalInsNominee { get; set; }
    }
    public class WorkingCompany
    {
        public string EmployerDetail { get; set; }
        public string Place { get; set; }
        /// <summary>
        /// FromDate and ToDate are nullable, so an unknown period end can be null. TotalExperience
        /// is a separate string and is not computed from them.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string BasicSalary { get; set; }
        public string TotalSalary { get; set; }
        public string ReasonForLeaving { get; set; }
        public string DesigScope { get; set; }
        public string SupervisiorDetail { get; set; }
        public string Currency { get; set; }
        public string TotalExperience { get; set; }
    }
    public class Document
    {
        /// <summary>
        /// OpenFileTapCommand is a public field rather than a property and has no initializer, so
        /// it is null until code assigns it.
        /// </summary>
        public ICommand OpenFileTapCommand;
        public string DocumentName { get; set; }
        public string Remarks { get; set; }
        public string FilePath { get; set; }
    }
    public class Skill
    {
        public string SkillName { get; set; }
        public string SkillRemark { get; set; }
    }
    public class Hobbie
    {
        public string HobbiName { get; set; }
        public string HobbiRemark { get; set; }
    }
    public class Achievement
    {
        public string AchievementName { get; set; }
        /// <summary>
        /// AchievementDate is a string, so ordering by date needs parsing.
        /// </summary>
        public string AchievementDate { get; set; }
        public string AchievementRemark { get; set; }
    }
}
