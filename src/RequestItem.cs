/*
 * Holds an HTTP request's URL, method, JSON headers and body. The constructor keeps the Uri's
 * original string, so a null Uri throws.
 */
using System;
using Windows.Data.Json;

namespace O365ApiTest
{
    class RequestItem
    {
        #region Properties
        public string RequestUrl { get; set; }

        public JsonObject Headers { get; set; }

        public string Body { get; set; }

        public string Method { get; set; }
        #endregion

        public RequestItem(Uri requestUrl, string method, JsonObject headers, string body)
        {
            RequestUrl = requestUrl.OriginalString;
            Method = method;
            Headers = headers;
            Body = body;
        }
    }
}    
