/*
 * Holds a received response's URI, status text, JSON headers and body. The setters are private, so
 * only the constructor assigns these values.
 */
using System;
using Windows.Data.Json;

namespace O365ApiTest
{
    class ResponseItem
    {
        #region Properties
        public Uri ResponseUri { get; private set; }

        public JsonObject Headers { get; private set; }

        public string Body { get; private set; }

        public string Status { get; private set; }
        #endregion

        public ResponseItem(Uri responseUri, string status, JsonObject headers, string body)
        {
            ResponseUri = responseUri;
            Status = status;
            Headers = headers;
            Body = body;
        }
    }
}
