/*
 * Wraps each HR server operation the app uses in one async method that hands a request model to
 * the generic ProxyBase helper and returns the response typed as that helper's type argument. Most
 * methods post their model to a URL constant from AppConst. Two differ: UploadUserImage sends a
 * stream through PostOrPut to a formatted URL, and GetAddressesByLatLong sends a GET straight to
 * the Google Geocoding API. The class has no fields, so calls share no state here and can be made
 * in any order. Every method returns null both when the helper gives back null and when it throws,
 * because each catch block discards the exception.
 */
using HRMSApp.Assets;
using HRMSApp.Models;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace HRMSApp.Services.Data
{
    /// <summary>
    /// Stateless facade over ProxyBase. Callers must null-check every result, since null is the
    /// only failure signal any method here gives.
    /// </summary>
    public class CustomProxy
    {
        /// <summary>
        /// Takes no arguments and sets nothing, so every instance behaves the same.
        /// </summary>
        public CustomProxy()
        {

        }
        /// <summary>
        /// The only Post call in the class that passes nothing after the model, so the trailing
        /// arguments are whatever ProxyBase.Post supplies by default.
        /// </summary>
        public async Task<PunchAttendanceResponse> PunchAttendance(PunchAttendance model)
        {
            try
            {
                var result = await ProxyBase<PunchAttendanceResponse>.Post(AppConst.PunchAttendanceUrl, model);
                // A non-null result is returned as is. A null result falls through to the final
                // return, which gives the same value, so both paths end in null.
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            // Reached on a null result or after any caught exception, so a caller can't tell a
            // failed request from an empty reply.
            return null;
        }
        /// <summary>
        /// Passes a single false after the model, unlike the data calls further down, which pass
        /// true, false.
        /// </summary>
        public async Task<LoginResponse> EmployeeLogin(LoginModel model)
        {

            try
            {
                var result = await ProxyBase<LoginResponse>.Post(AppConst.EmployeeLoginUrl, model, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Sends the same LoginModel type as EmployeeLogin with the same single-false pattern, but
        /// to GetCompanyUrl, and reads the reply as a ServerURLResponse.
        /// </summary>
        public async Task<ServerURLResponse> GetServerURL(LoginModel model)
        {

            try
            {
                var result = await ProxyBase<ServerURLResponse>.Post(AppConst.GetCompanyUrl, model, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Uses the true, false argument pair shared by most calls below. EmployeePayslipRequest is
        /// also the request type for punch details, profile, month list, leave type and member
        /// leave calls, each posted to its own URL.
        /// </summary>
        public async Task<EmployeePayslipResponse> GetEmployeePayslip(EmployeePayslipRequest model)
        {

            try
            {
                var result = await ProxyBase<EmployeePayslipResponse>.Post(AppConst.GetEmployeePayslipUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Same request type as GetEmployeePayslip; only the URL and response type change.
        /// </summary>
        public async Task<PunchDetailsResponse> GetPunchDetails(EmployeePayslipRequest model)
        {

            try
            {
                var result = await ProxyBase<PunchDetailsResponse>.Post(AppConst.GetPunchDetailsUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Profile lookup reuses EmployeePayslipRequest as its input model.
        /// </summary>
        public async Task<ProfileResponse> GetMyProfile(EmployeePayslipRequest model)
        {

            try
            {
                var result = await ProxyBase<ProfileResponse>.Post(AppConst.GetMyProfileUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Month list request also built from EmployeePayslipRequest.
        /// </summary>
        public async Task<PayslipMonthResponse> GetMonthList(EmployeePayslipRequest model)
        {
            try
            {
                var result = await ProxyBase<PayslipMonthResponse>.Post(AppConst.GetMonthListUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Leave types are fetched with the same request type as the payslip calls.
        /// </summary>
        public async Task<LeaveTypeResponse> GetLeaveType(EmployeePayslipRequest model)
        {

            try
            {
                var result = await ProxyBase<LeaveTypeResponse>.Post(AppConst.GetLeaveTypeUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Member leave details, again posted with an EmployeePayslipRequest.
        /// </summary>
        public async Task<MemberLeavesResponse> GetMemberLeavesDetails(EmployeePayslipRequest model)
        {

            try
            {
                var result = await ProxyBase<MemberLeavesResponse>.Post(AppConst.GetMemberLeavesDetailsUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Takes its own LeaveAppliRequest rather than the shared payslip request type.
        /// </summary>
        public async Task<LeaveAppliResponse> GetLeaveApplicationForApprove(LeaveAppliRequest model)
        {

            try
            {
                var result = await ProxyBase<LeaveAppliResponse>.Post(AppConst.GetLeaveApplicationForApproveUrl, model,true,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// The first of six dashboard calls that post a DashboardAPiRequestModel to the same
        /// GetDashbordAttriApiUrl. The call differs from the other five only in the type the
        /// response is read into.
        /// </summary>
        public async Task<BirthdayResponseModel> GetBirthdays(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<BirthdayResponseModel>.Post(AppConst.GetDashbordAttriApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Same URL and request type as GetBirthdays; the response is read as HolidayResponseModel.
        /// </summary>
        public async Task<HolidayResponseModel> GetHolidays(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<HolidayResponseModel>.Post(AppConst.GetDashbordAttriApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Same dashboard URL again; the response is read as AnnouncementResponseModel.
        /// </summary>
        public async Task<AnnouncementResponseModel> GetAnnouncements(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<AnnouncementResponseModel>.Post(AppConst.GetDashbordAttriApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Same dashboard URL; the response is read as NewsResponseModel.
        /// </summary>
        public async Task<NewsResponseModel> GetNews(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<NewsResponseModel>.Post(AppConst.GetDashbordAttriApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Same dashboard URL; the response is read as NewsLetterResponseModel.
        /// </summary>
        public async Task<NewsLetterResponseModel> GetNewsletters(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<NewsLetterResponseModel>.Post(AppConst.GetDashbordAttriApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Last of the six shared-URL dashboard calls; the response is read as
        /// GuidelinesResponseModel.
        /// </summary>
        public async Task<GuidelinesResponseModel> GetGuidelines(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<GuidelinesResponseModel>.Post(AppConst.GetDashbordAttriApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Submits a leave application model and returns the server's InsertLeaveResponse, or null
        /// on any failure.
        /// </summary>
        public async Task<InsertLeaveResponse> InsertLeaveApplication(LeaveApplicationRequestModel model)
        {
            try
            {
                var result = await ProxyBase<InsertLeaveResponse>.Post(AppConst.InsertLeaveApplicationUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Uses the dashboard request model but posts it to its own GetTopMonthsApiUrl rather than
        /// the shared dashboard URL.
        /// </summary>
        public async Task<TopMonthsResponseModel> GetTopMonths(DashboardAPiRequestModel model)
        {

            try
            {
                var result = await ProxyBase<TopMonthsResponseModel>.Post(AppConst.GetTopMonthsApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Daily attendance for an employee, posted with AttendenceRequestModel.
        /// </summary>
        public async Task<AttendenceRespnseModel> GetEmployeeDailyAttendance(AttendenceRequestModel model)
        {
            try
            {
                var result = await ProxyBase<AttendenceRespnseModel>.Post(AppConst.GetEmployeeDailyAttendanceApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Posts a DeleteLeaveInputModel to the delete endpoint. A null return can't be told apart
        /// from a refused delete.
        /// </summary>
        public async Task<DeleteLeaveReseponseModel> DeleteLeaveApplication(DeleteLeaveInputModel model)
        {
            try
            {
                var result = await ProxyBase<DeleteLeaveReseponseModel>.Post(AppConst.DeleteLeaveApplicationApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Reads the reply as the general CommonResponse type rather than a call-specific one.
        /// </summary>
        public async Task<CommonResponse> AcceptRejectLeaveApplication(AcceptRejectLeaveRequestModel model)
        {
            try
            {
                var result = await ProxyBase<CommonResponse>.Post(AppConst.AcceptRejectLeaveApplicationApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Posts a RegisterLocation model to RegisterAreaApiUrl.
        /// </summary>
        public async Task<RegisterLocationResponseModel> RegisterLocation(RegisterLocation model)
        {
            try
            {
                var result = await ProxyBase<RegisterLocationResponseModel>.Post(AppConst.RegisterAreaApiUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Unlike the other calls, takes raw values instead of a model. The IDs and company values
        /// go into the URL, and the stream is the request body.
        /// </summary>
        public async Task<PhotoPunchAttendanceResponse> UploadUserImage(int EmployeeId,Stream image, string filePath, string itemname, string CompanyCode, string CompanyId)
        {
            try
            {
                // string.Format fills placeholders 0, 1 and 2 of UploadPhotoAttendanceUrl with
                // CompanyCode, CompanyId and EmployeeId in that order. The stream, item name and
                // file path go to PostOrPut with HttpMethod.Post and the usual true, false pair.
                var result = await ProxyBase<PhotoPunchAttendanceResponse>.PostOrPut(string.Format(AppConst.UploadPhotoAttendanceUrl, CompanyCode, CompanyId, EmployeeId), image, itemname, filePath, HttpMethod.Post, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// The only call here that goes to a public service rather than an AppConst endpoint. It
        /// queries the Google Geocoding API with a GET.
        /// </summary>
        public async Task<PlacesModel> GetAddressesByLatLong(double latitude, double longitude)
        {
            // The Replace calls turn a comma decimal separator into a dot. In a culture where 12.5
            // prints as "12,5", the query string still gets "12.5", and the comma between the two
            // numbers stays the only comma.
            var URI = "https://maps.googleapis.com/maps/api/geocode/json?latlng=" + latitude.ToString().Replace(",", ".") + "," + longitude.ToString().Replace(",", ".") + "&key=" + AppConst.GooglePlacesKey;
            try
            {
                // Get is called with a single false and no request body; all parameters travel in
                // the query string.
                var result = await ProxyBase<PlacesModel>.Get(URI, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Resolves a location through the app's own GetEmployeeLocationUrl with a request model,
        /// instead of calling Google as the method above does.
        /// </summary>
        public async Task<GetLocationResponseModel> GetAddressesByLatLongCustomAPI(GetLocationRequestModel input)
        {
            try
            {
                var result = await ProxyBase<GetLocationResponseModel>.Post(AppConst.GetEmployeeLocationUrl, input, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Passes false, false, unlike the true, false pair used by the other data calls.
        /// </summary>
        public async Task<ForgotPasswordResponse> ForgotPassword(ForgotPasswordRequest model)
        {
            try
            {
                var result = await ProxyBase<ForgotPasswordResponse>.Post(AppConst.GetForgotPasswordUrl, model, false,false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Reads the reply as MissPunchAppliResponse, the same type UpdateMissPunchApplication
        /// returns.
        /// </summary>
        public async Task<MissPunchAppliResponse> GetMissPunchApplication(MissPunchAppliRequest model)
        {
            try
            {
                var result = await ProxyBase<MissPunchAppliResponse>.Post(AppConst.GetMissPunchApplicationForApproveUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Submits a new miss-punch application and returns InsertMissPunchResponse, or null on
        /// failure.
        /// </summary>
        public async Task<InsertMissPunchResponse> InsertMissPunchApplication(MissPunchApplicationRequestModel model)
        {
            try
            {
                var result = await ProxyBase<InsertMissPunchResponse>.Post(AppConst.InsertMissPunchApplicationUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// Returns MissPunchAppliResponse rather than an update-specific type, so callers handle it
        /// like the listing reply from GetMissPunchApplication.
        /// </summary>
        public async Task<MissPunchAppliResponse> UpdateMissPunchApplication(MissPunchApplicationUpdateRequestModel model)
        {
            try
            {
                var result = await ProxyBase<MissPunchAppliResponse>.Post(AppConst.UpdateMissPunchApplicationUrl, model, true, false);
                if (result != null)
                    return result;
            }
            catch (Exception e)
            {

            }
            return null;
        }


    }
}
