/*
 * Resolves the SQL connection for the current configuration, either straight from configuration
 * for non-Standard targets or by asking a local or user-defined HTTP API for its database list.
 * IsCurrentConfigOk picks the API URL, fetches the list through GetCompleteDbListFromApi, matches
 * the configured database key, writes that entry's server and name into the shared
 * Config.CurrentConfig, then tests the connection. Failures in the API path are swallowed and show
 * up as an empty URL or an empty list, so callers see only false with an empty error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace BewerbungAddin.Api
{
    public class Api
    {
        #region Privat

        /// <summary>
        /// Sent as the value field of the JSON body when requesting the database list.
        /// </summary>
        const string ApiPassword = "<api-password>";

        #endregion Privat

        #region Public

        /// <summary>
        /// liefert die url zum API auf dem lokalen rechner
        /// </summary>
        /// <returns></returns>
        public static string GetLocalApiUrl()
        {
            string url = "";
            // A failure reading the port leaves the URL empty; the later request then fails and
            // yields an empty list.
            try
            {
                url = @"http://localhost:" + Registry.GetHRApplicationServicePort().ToString();
            }
            catch (Exception) {}
            return url;
        }

        /// <summary>
        /// überprüft ob konfiguration funktioniert
        /// </summary>
        /// <returns>true wenn konfiguration korrekt</returns>
        public static bool IsCurrentConfigOk()
        {
            // Discards all three outputs, keeping only the success flag.
            return IsCurrentConfigOk(out _, out _, out _);
        }

        /// <summary>
        /// überprüft ob konfiguration funktioniert
        /// </summary>
        /// <param name="connectionString">schreibt connectionstring falls true</param>
        /// <param name="error">bei fehlschlag wird fehler angegeben</param>
        /// <param name="userid">id des gefundenen benutzers</param>
        /// <returns>true wenn konfiguration korrekt</returns>
        public static bool IsCurrentConfigOk(out string connectionString, out string error, out int userid)
        {
            // Outputs are set first so every return path leaves them defined.
            connectionString = error = string.Empty;
            userid = 0;
            try
            {
                // Non-Standard targets skip both the API lookup and the connection test and report
                // success.
                if (Config.CurrentConfig.Target != TargetConfiguration.Standard)
                {
                    connectionString = Config.SqlConnection;
                    return true;
                }

                var apiUrl = GetLocalApiUrl();
                if (Config.CurrentConfig.UseUserdefinedApi)
                {
                    apiUrl = Config.CurrentConfig.UrlApi;
                }
                // An unreachable API gives an empty list, so nothing matches and the method
                // returns false with error still empty.
                var dbs = GetCompleteDbListFromApi(apiUrl);
                foreach (XConnectionSettings db in dbs)
                {
                    var key = Config.CurrentConfig.DatabaseGuidApi;
                    // The first entry with a matching key wins; later duplicates are never
                    // reached.
                    if (key == db.Key)
                    {
                        // The shared configuration is changed before the test, so server and
                        // database stay changed even if the test fails.
                        Config.CurrentConfig.SqlServer = db.Server;
                        Config.CurrentConfig.Database = db.Name;
                        connectionString = Config.SqlConnection;
                        // The test result becomes the method's result, and error and userid come
                        // from it.
                        return new SqlTest(Config.SqlConnection).Test(Config.CurrentConfig.NtAuth, Config.CurrentConfig.Username, out error, out userid);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from this method's own steps land here; the list fetch catches its
                // own.
                error = ex.Message;
            }
            return false;
        }

        public static IEnumerable<XConnectionSettings> GetCompleteDbListFromApi(string apiUrl)
        {
            // Gives the request a 15000 ms, i.e. 15 second, timeout.
            return GetCompleteDbListFromApi(apiUrl, ApiPassword, 15000);
        }
        #endregion Public

        #region Private

        static IEnumerable<XConnectionSettings> GetCompleteDbListFromApi(string apiUrl, string password, int timeoutMSec)
        {
            var dbList = new List<XConnectionSettings>();
            try
            {
                if (!apiUrl.EndsWith("/")) apiUrl += "/";
                var request = (HttpWebRequest) WebRequest.Create(apiUrl + "Configuration/Databases?complete=1");
                // A null proxy makes the request connect directly.
                request.Proxy = null;
                request.Timeout = timeoutMSec;
                // Authenticates with the current Windows user's credentials.
                request.UseDefaultCredentials = true;
                request.Method = "POST";
                request.ContentType = "application/json";
                // Disposing the writer closes the request stream, which must happen before
                // GetResponse.
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(JObject.FromObject(new { value = password }).ToString());
                }
                // Error status codes throw a WebException here, which ends in an empty list.
                var apiResponse = request.GetResponse();
                var jsonResp = apiResponse.GetResponseStream();
                if (jsonResp != null)
                {
                    string jsonString;
                    using (var sr = new StreamReader(jsonResp))
                    {
                        jsonResp.Flush();
                        jsonString = sr.ReadToEnd();
                    }
                    // A body that deserializes to null leaves the list empty.
                    dbList = JsonConvert.DeserializeObject<List<XConnectionSettings>>(jsonString) ?? dbList;
                }
            }
            catch (Exception)
            {}
            // Returns an empty list, never null, on any failure.
            return dbList;
        }
        #endregion Private
    }
}
