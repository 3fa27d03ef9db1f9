namespace HRMSApp.Models.Enums
{
    /// <summary>
    /// What a side menu row opens.
    /// </summary>
    public enum SideNavigationEnums
    {
        MY_PROFILE,
        BIRTHDAY,
        HOLIDAY,
        GUIDELINES,
        ANNOUNCEMENT,
        NEWS,
        NEWSLETTER,
        PAYSLIP,
        LEAVE_APPLICATION,
        MISS_PUNCH_APPLICATION,
        DAILY_ATTENDANCE,
        LOGOUT
    }
}
