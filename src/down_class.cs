using System;
using System.IO;

namespace telbelio
{
    public class down_class
    {
        /// <summary>curlでのダウンロード</summary>
        /// <param name="url">url</param>
        /// <param name="hozon_path">保存場所</param>
        public static void web_cleint_down_kan(string url,string hozon_path)
        {


            // An existing target file is never overwritten, so a rerun skips books already saved.
            if (File.Exists(hozon_path))
            {
                Console.WriteLine( hozon_path+"重複をスルーします。" );
                return;
            }

            // curl writes to a fixed file named tmp in the working directory; a leftover from an
            // earlier failed run is cleared first so it cannot be moved into place as this
            // download.
            if(File.Exists("tmp" ))
            {
                try
                {
                    File.Delete("tmp");
                }catch(Exception) { }
            }

            bool seikou = false;
                try
                {
                    System.Diagnostics.ProcessStartInfo pInfo = new System.Diagnostics.ProcessStartInfo();
                    pInfo.FileName = "curl.exe";
                    // Double quotes in the URL are percent-encoded so the quoted argument cannot
                    // be split; a null URL becomes an empty argument. --fail keeps an HTTP error
                    // page out of tmp.
                    pInfo.Arguments = "\"" + (url ?? "").Replace("\"", "%22") + "\" --fail -o tmp";

                    pInfo.UseShellExecute = false;
                    pInfo.CreateNoWindow = true;
                

                using System.Diagnostics.Process p = System.Diagnostics.Process.Start(pInfo);
                    p.WaitForExit();
                    seikou = p.ExitCode == 0;

                }catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }

            // The file is only moved into place when curl succeeded, so a failed download leaves
            // no half-named file behind; the next run tries it again.
            if(seikou && File.Exists("tmp") && (!File.Exists(hozon_path)) )
            {
                try
                {
                    File.Move("tmp", hozon_path);
                    



                }catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
