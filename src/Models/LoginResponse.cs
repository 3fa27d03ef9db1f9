/*
 * Response shapes for login and server-address lookups: each extends CommonResponse with a token
 * pair, and carries a single UserModel for login or a list of ServerURL entries for the address
 * lookup.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class LoginResponse : CommonResponse
    {
        public string Access_Token { get; set; }

        public string Token_type { get; set; }

        public UserModel Data { get; set; }
    }
    public class ServerURLResponse : CommonResponse
    {
        public string Access_Token { get; set; }

        public string Token_type { get; set; }

        public IList<ServerURL> Data { get; set; }
    }

    /// <summary>
    /// One entry in ServerURLResponse.Data, holding only a url string.
    /// </summary>
    public class ServerURL
    {
        public String url { get; set; }
        
    }
}
