/*
 * Downloads a URL to a given path by running curl.exe or wget.exe. Both variants skip a path that
 * already exists and delete the file when the tool exits with a nonzero code. Each variant prints
 * the tool's standard error line by line through OutputHandler while draining standard output. A
 * missing executable is only reported; if Process.Start then throws, the message is printed.
 */
using System;
using System.IO;

namespace telbelio
{
    public class wget_class
    {
        public static void curl_get(string url,string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {

                Console.WriteLine(filepath + "重複をスルーします。");
                return;
            }

            // Only the working directory is checked, so the message can print even when curl.exe
            // is found on PATH and starts normally.
            if (!System.IO.File.Exists("curl.exe"))
            {
                Console.WriteLine("curl.exeが無いです。");
            }
            try
            {
                using System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = "curl.exe";
                // Quotes are removed from the path rather than encoded; --fail makes curl exit
                // nonzero on an HTTP error status.
                process.StartInfo.Arguments ="\"" + (url ?? "").Replace("\"", "%22") + "\"" + " --fail -o " + "\"" + (filepath ?? "").Replace("\"", "") + "\"";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;

                // The handler is attached before Start, and BeginErrorReadLine then raises it for
                // each line of standard error.
                process.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler(OutputHandler);
                process.Start();

                process.BeginErrorReadLine();
                // Standard output is read synchronously while standard error is read
                // asynchronously, so neither pipe fills and blocks the tool.
                process.StandardOutput.ReadToEnd();

                process.WaitForExit();
                // A failed download (an HTTP error or a broken transfer) leaves no file to be
                // skipped as saved later.
                if (process.ExitCode != 0)
                {
                    // File.Delete does nothing when the file is absent, so a failure before any
                    // bytes were written is handled too.
                    System.IO.File.Delete(filepath);
                }
            
            }catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
        
        }

        public static void wget_get(string url, string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {

                Console.WriteLine(filepath + "重複をスルーします。");
                return;
            }
            if (!System.IO.File.Exists("wget.exe"))
            {
                Console.WriteLine("wget.exeが無いです。");
            }
            try
            {
                using System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = "wget.exe";
                // -O writes wget's download to the given path, with the same quoting as the curl
                // variant.
                process.StartInfo.Arguments = "\"" + (url ?? "").Replace("\"", "%22") + "\"" + "  -O " + "\"" + (filepath ?? "").Replace("\"", "") + "\"";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;

                process.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler(OutputHandler);
                process.Start();

                process.BeginErrorReadLine();
                process.StandardOutput.ReadToEnd();

                process.WaitForExit();
                // A failed download (an HTTP error or a broken transfer) leaves no file to be
                // skipped as saved later.
                if (process.ExitCode != 0)
                {
                    System.IO.File.Delete(filepath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }

        static void OutputHandler(
    object sendingProcess,
    System.Diagnostics.DataReceivedEventArgs outLine)
        {
            // Data is null once the stream closes, which prints one final empty line.
            Console.WriteLine(outLine.Data);
        }
    }
}
