namespace HRMSApp.Models.Enums
{
    /// <summary>
    /// What a dashboard tile opens.
    /// </summary>
    public enum DashboardEnum
    {
        MY_PROFILE,
        HOLIDAY,
        PAYSLIP,
        PUNCH_ATTENDANCE,
        PHOTO_ATTENDANCE,
        LEAVE_APPLICATION,
        MISSPUNCH_APPLICATION,
        DAILY_ATTENDANCE,
        REGISTER_LOCATION
    }
}
