/*
 * Fetches a mod's record from the Nexus Mods API and returns its version string, or returns null
 * after showing any error in a message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using System.Windows;

namespace SkyrimFalloutVRConfigurationTool
{
    class UpdateChecker
    {
        static readonly string url = @"https://api.nexusmods.com/v1/games/{0}/mods/{1}";
        public static string LatestVersion(string game, string id)
        {
            try
            {
                // The game name fills {0} and the mod id fills {1} in the request path.
                string requestUri = string.Format(url, game, id);
                var request = (HttpWebRequest)WebRequest.Create(requestUri);
                request.ContentType = "application/json";
                request.Method = "GET";
                request.UserAgent = "Nexus Client v0.65.0";
                // TLS 1.2 is set on the process-wide ServicePointManager, so it also applies to
                // later requests in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var response = request.GetResponse();
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    // The JSON body becomes a dictionary; a missing "version" key or a non-string
                    // value throws and ends in the catch below.
                    var mod = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(reader.ReadToEnd());
                    return (string)mod["version"];
                }
            }
            catch (Exception e)
            {
                // Any failure, including an HTTP error status thrown by GetResponse, ends up only
                // in a message box, and null is returned.
                MessageBox.Show(e.ToString());
                return null;
            }
        }
    }
}
