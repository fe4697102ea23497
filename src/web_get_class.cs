/*
 * Fetches a URL by running curl.exe and returns its standard output decoded as UTF-8, or an empty
 * string if curl cannot be started. The exit code is not checked, so an error body or empty output
 * is returned as the page text.
 */
using System;
using System.Text;

namespace telbelio
{
    class web_get_class
    {
        /// <summary>webページをソースを取得</summary>
        /// <param name="url">url</param>
        public static string web_get_kan(string url)
        {
            string res = "";
            System.Diagnostics.ProcessStartInfo pInfo = new System.Diagnostics.ProcessStartInfo();
            pInfo.FileName = "curl.exe";
            try
            {
                // Double quotes are percent-encoded so the URL stays one argument; null becomes an
                // empty argument.
                pInfo.Arguments = "\"" + (url ?? "").Replace("\"", "%22") + "\"";
                pInfo.UseShellExecute = false;
                pInfo.CreateNoWindow = true;
                pInfo.RedirectStandardOutput = true;
                pInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;
                using System.Diagnostics.Process p = System.Diagnostics.Process.Start(pInfo);
                // Reading all output before WaitForExit keeps curl from stalling on a full pipe.
                res = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return res;
        }

    }
}
