using System;
using System.Net;
using System.Web;
using System.Windows;

namespace SkyrimFalloutVRConfigurationTool
{
    class UpdateChecker
    {
        static readonly string url = @"https://api.nexusmods.com/v1/games/{0}/mods/{1}";
        public static void LatestVersion(string game, string id)
        {
            try
            {
                // {0} is the game and {1} the mod id; both are inserted as given, without
                // escaping.
                string requestUri = string.Format(url, game, id);
                var request = (HttpWebRequest)WebRequest.Create(requestUri);
                request.ContentType = "application/json";
                request.Method = "GET";
                request.UserAgent = "Nexus Client v0.65.0";
                // This setting is process-wide and affects every later request, not just this one.
                // It must be set before GetResponse opens the connection.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var response = request.GetResponse();
                Console.ReadLine();
            }
            catch (Exception e)
            {
                // Any failure, including an HTTP error status thrown by GetResponse, ends up only
                // in a message box; nothing is returned.
                MessageBox.Show(e.ToString());
            }
        }
    }
}
