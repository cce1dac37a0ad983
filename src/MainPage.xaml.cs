/*
 * Signs the user in through ADAL and loads the items of the SharePoint list "ReviewDates" into the
 * page's list view. The constructor starts GetReviewDates, which awaits GetAccessToken before
 * anything else runs. GetAccessToken first tries to get a token without prompting and only then
 * falls back to an interactive sign-in. A successful token is stored in App.AccessToken, and
 * ReadReviewDates reads it back from there for its bearer header, so ReadReviewDates is only
 * started after a token was obtained.
 */
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace O365ApiTest
{
    public sealed partial class MainPage : Page
    {
        public MainPage()
        {
            this.InitializeComponent();
            GetReviewDates();            
        }

        private async void ReadReviewDates()
        {
            string siteUrl = Application.Current.Resources["ida:SiteUrl"].ToString();
            Uri requestUri = new Uri(new Uri(siteUrl), "_api/web/lists/getbytitle('ReviewDates')/items");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUri.AbsoluteUri);
            request.Method = "GET";
            // The verbose OData format wraps the items in d.results, which is the shape the
            // parsing below expects.
            request.Accept = "application/json;odata=verbose";
            request.ContentType = "application/json;odata=verbose";
            request.Headers["Authorization"] = "Bearer " + App.AccessToken;

            HttpWebResponse response = null;
            Stream webstream = null;
            WebHeaderCollection webHeaderCollection = null;
            string status = String.Empty;
            Uri responseUri = null;
            string body = String.Empty;

            try
            {
                // HttpWebRequest raises WebException for network failures and for non-success HTTP
                // statuses alike; both cases show the message and return, leaving the list view
                // unchanged.
                response = (HttpWebResponse)(await request.GetResponseAsync());
            }
            catch (WebException ex)
            {
                await new MessageDialog(ex.Message).ShowAsync();
                return;
            }
            status = (int)response.StatusCode + " - " + response.StatusDescription;
            webstream = response.GetResponseStream();
            responseUri = response.ResponseUri;
            webHeaderCollection = response.Headers;

            List<ReviewDate> result = new List<ReviewDate>();
            using (var reader = new StreamReader(webstream, System.Text.Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
                JObject jo = JObject.Parse(body);
                JObject jod = (JObject)jo["d"];
                // If the "d" or "results" keys are missing, the cast or the indexer fails and the
                // exception leaves this async void method unhandled.
                JArray jrs = (JArray)jod["results"];
                foreach (JObject jr in jrs)
                {
                    string name = jr["Title"].ToString();
                    // Int32.Parse throws on any value that is not integer text.
                    int id = Int32.Parse(jr["Id"].ToString());
                    int month = Int32.Parse(jr["Month"].ToString());
                    int date = Int32.Parse(jr["Date"].ToString());
                    ReviewDate rd = new ReviewDate(id, name, month, date);
                    result.Add(rd);
                }
            }

            // Assigning a new list replaces the whole ItemsSource at once, so the view shows only
            // the items from this response.
            ReviewDatesListView.ItemsSource = result;

        }

        private async void GetReviewDates()
        {
            string token = await GetAccessToken();

            if (token != null)
            {
                ReadReviewDates();
            }
        }

        private async Task<string> GetAccessToken()
        {
            string resource = Application.Current.Resources["ida:SiteUrl"].ToString();
            string clientId = Application.Current.Resources["ida:ClientID"].ToString();
            string aadInstance = Application.Current.Resources["ida:AADInstance"].ToString();
            // The authority is the configured authorization URI with "/Common" appended.
            string authorizationUri = Application.Current.Resources["ida:AuthorizationUri"].ToString() + "/Common";

            AuthenticationContext authenticationContext = new AuthenticationContext(authorizationUri);
            // The cast is needed because CallBackUri is an instance member of App.
            App current = (App)Application.Current;

            AuthenticationResult authenticationResult = 
                await authenticationContext.AcquireTokenSilentAsync(resource, clientId);

            // The interactive prompt runs only when the silent attempt did not succeed.
            if (authenticationResult.Status != AuthenticationStatus.Success)
            {
                authenticationResult = 
                    await authenticationContext.AcquireTokenAsync(resource, clientId, current.CallBackUri);
            }

            if (authenticationResult.Status == AuthenticationStatus.Success)
            {
                App.AccessToken = authenticationResult.AccessToken;
                // The stored token is returned, and a non-null return is the signal for
                // GetReviewDates to load the list.
                return App.AccessToken;
            }

            return null;
        }
    }
}
