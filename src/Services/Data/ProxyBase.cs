using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using HRMSApp.Assets;
using HRMSApp.Assets.Helpers;
using Newtonsoft.Json;

namespace HRMSApp.Services.Data
{
    /// <summary>
    /// HTTP calls to the HR server, answered as T. A relative URL goes to Settings.ServiceBaseURL,
    /// or to the company lookup base while that is unset. A non-success status gives default(T);
    /// network and JSON errors are thrown to the caller.
    /// </summary>
    public static class ProxyBase<T>
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Sends the model as JSON. With authorized set, the saved token goes along as a bearer
        /// token. The fourth flag has no effect.
        /// </summary>
        public static Task<T> Post(string url, object model, bool authorized = true, bool flag2 = false)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Resolve(url))
            {
                Content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json")
            };
            return Send(request, authorized);
        }

        /// <summary>
        /// Sends the stream as the one file of a multipart form, named itemname. The stream is
        /// neither rewound nor disposed here.
        /// </summary>
        public static Task<T> PostOrPut(string url, Stream image, string itemname, string filePath, HttpMethod method, bool authorized, bool flag2)
        {
            var content = new MultipartFormDataContent();
            content.Add(new StreamContent(image), itemname, Path.GetFileName(filePath));
            return Send(new HttpRequestMessage(method, Resolve(url)) { Content = content }, authorized);
        }

        public static Task<T> Get(string url, bool authorized)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Resolve(url)), authorized);
        }

        private static Uri Resolve(string url)
        {
            var baseUrl = url == AppConst.GetCompanyUrl || string.IsNullOrEmpty(Settings.ServiceBaseURL)
                ? AppConst.CompanyLookupBaseUrl
                : Settings.ServiceBaseURL;
            // An absolute url (the geocoding call) ignores the base.
            return new Uri(new Uri(baseUrl), url);
        }

        private static async Task<T> Send(HttpRequestMessage request, bool authorized)
        {
            if (authorized && !string.IsNullOrEmpty(Settings.ServiceToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.ServiceToken);

            var response = await Client.SendAsync(request).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return default(T);

            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
