// Stand-in for the SharePoint site, which can't be reached here: a small server on localhost that
// answers GET <site>/_api/web/lists/getbytitle('NAME')/items with list NAME's items from a data file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SharePoint
{
    public static class SharePointSite
    {
        public static string LastAuthorization { get; private set; }

        static void Main(string[] args)
        {
            Console.WriteLine(Start(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves the lists of the data file on a free localhost port and returns the site's address.
        /// </summary>
        public static string Start(string dataFile)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    Answer(await listener.GetContextAsync(), dataFile);
                }
            });
            return url;
        }

        private static void Answer(HttpListenerContext context, string dataFile)
        {
            LastAuthorization = context.Request.Headers["Authorization"];
            Match list = Regex.Match(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), @"/_api/web/lists/getbytitle\('(.*)'\)/items$");
            JArray items = list.Success ? JObject.Parse(File.ReadAllText(dataFile))[list.Groups[1].Value] as JArray : null;
            string body = "";
            // Any Authorization header of "Bearer" followed by a non-space character passes here,
            // unlike SharePoint, which also checks that the token is valid for the site and
            // answers 401 when it is not.
            if (!Regex.IsMatch(LastAuthorization ?? "", @"^Bearer \S"))
            {
                context.Response.StatusCode = 401;
            }
            else if (items == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                context.Response.ContentType = "application/json;odata=verbose";
                body = new JObject { ["d"] = new JObject { ["results"] = items } }.ToString();
            }
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
            context.Response.Close();
        }
    }
}
