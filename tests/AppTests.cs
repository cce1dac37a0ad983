/*
 * Runs the App through Application.Start against a local SharePoint site seeded with two review
 * dates, treating what the app prints as its screen. Launch points output at a StringWriter and
 * input at an InputAfter, so Start's wait for a line ends once enough lines are printed. Tests
 * share static state (the site, the stub's sign-in tokens, LocalSettings, UserCancels and
 * Window.Current), so a launch sees what earlier launches left.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using SharePoint;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace O365ApiTest.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Built once, on first use of the class, so every test uses the same site and data.
        /// </summary>
        private static readonly string Site = StartSite();

        private static string StartSite()
        {
            string dataFile = Path.GetTempFileName();
            // Item 7, with Month 3 and Date 5, appears on screen as "5/3 - Audit".
            File.WriteAllText(dataFile, "{'ReviewDates':[{'Id':7,'Title':'Audit','Month':3,'Date':5},{'Id':2,'Title':'Budget','Month':11,'Date':12}]}");
            return SharePointSite.Start(dataFile);
        }

        /// <summary>
        /// Launches the app against the site (the test site by default) and closes it once the screen has
        /// shown that many lines.
        /// </summary>
        private static string[] Launch(string site = null, int lines = 2)
        {
            StringWriter screen = new StringWriter();
            Console.SetOut(screen);
            // The pieces split on '\n' outnumber the printed lines by one: "a\nb\n" gives three,
            // more than 2, so input ends after the second line.
            Console.SetIn(new InputAfter(() => screen.ToString().Split('\n').Length > lines));
            Application.Start((p) => new App().Resources["ida:SiteUrl"] = site ?? Site);
            return screen.ToString().Trim().Split(Environment.NewLine);
        }

        private static object StoredToken()
        {
            return ApplicationData.Current.LocalSettings.Values["AccessToken"];
        }

        [Fact]
        public void LaunchShowsMainPageInAFrame()
        {
            Launch();
            Frame frame = Assert.IsType<Frame>(Window.Current.Content);
            Assert.IsType<MainPage>(frame.Content);
        }

        [Fact]
        public async Task SignInKeepsTheIssuedTokenAndIsSilentOnTheNextLaunch()
        {
            Launch();
            object first = StoredToken();
            Launch();
            // The stub issues a new Guid at each interactive sign-in, so a token matching the
            // first launch's shows the second launch signed in silently.
            AuthenticationResult issued = await new AuthenticationContext("").AcquireTokenSilentAsync(Site, "YOUR_CLIENT_ID");
            Assert.NotNull(first);
            Assert.Equal(issued.AccessToken, first);
            Assert.Equal(first, StoredToken());
        }

        [Fact]
        public void CancelledSignInRequestsNoList()
        {
            AuthenticationContext.UserCancels = true;
            // A resource that no earlier launch signed in to, so the silent call fails too.
            string[] lines = Launch(Site + "cancelled/", 1);
            AuthenticationContext.UserCancels = false;
            // Nothing was printed, so the read waited the full ten seconds and the trimmed screen
            // splits into one empty string.
            Assert.Equal(new[] { "" }, lines);
        }

        [Fact]
        public void ReviewDatesShowEachItemWithTheSignInToken()
        {
            string[] lines = Launch();
            Assert.Equal(new[] { "5/3 - Audit", "12/11 - Budget" }, lines);
            Assert.Equal("Bearer " + StoredToken(), SharePointSite.LastAuthorization);
        }

        [Fact]
        public void ReviewDatesShowTheErrorWhenTheSiteIsDown()
        {
            Assert.Contains("Connection refused", Assert.Single(Launch("http://localhost:1/", 1)));
        }

        /// <summary>
        /// Standard input whose line comes once the condition holds, or after ten seconds.
        /// </summary>
        private class InputAfter : TextReader
        {
            private readonly Func<bool> _condition;

            public InputAfter(Func<bool> condition)
            {
                _condition = condition;
            }

            public override string ReadLine()
            {
                // Returns null, like the end of input, whether the condition held or the ten
                // seconds ran out.
                SpinWait.SpinUntil(_condition, 10000);
                return null;
            }
        }
    }
}
