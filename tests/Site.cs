using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The tests change the current folder and the environment, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace telbelio.Tests
{
    /// <summary>
    /// Serves stubs/aozora on a loopback port with python3's http.server, once for all tests,
    /// and points AOZORA_URL at it and PATH at stubs/ first before the program reads them.
    /// </summary>
    static class Site
    {
        public static readonly string Root;
        public static readonly string Url;
        static readonly string work = Path.Combine(Path.GetTempPath(), "telbelio-" + Guid.NewGuid().ToString("N"));

        static Site()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            string stubs = Path.Combine(dir, "stubs");
            Root = Path.Combine(stubs, "aozora");
            var info = new ProcessStartInfo("python3", "-u -m http.server --bind 127.0.0.1 --directory \"" + Root + "\" 0")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            Process server = Process.Start(info);
            server.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { server.Kill(); Directory.Delete(work, true); };
            // The server prints the port it took: "Serving HTTP on 127.0.0.1 port N ...".
            string port = Regex.Match(server.StandardOutput.ReadLine(), "port ([0-9]+)").Groups[1].Value;
            Url = "http://127.0.0.1:" + port + "/";
            Environment.SetEnvironmentVariable("AOZORA_URL", Url);
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>Makes a new folder under this run's temporary folder the current one.</summary>
        public static void Enter()
        {
            string dir = Path.Combine(work, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        /// <summary>The text of a file of the stand-in site.</summary>
        public static string Served(string path) => File.ReadAllText(Path.Combine(Root, path));
    }
}
