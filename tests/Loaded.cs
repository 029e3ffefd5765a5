using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Host;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in loaded once per test run into the Excel stand-in, exactly as the host program
    /// loads it, on a workbook of five places (the add-in's Globals take one add-in per process),
    /// with the web-services stand-in started as the process's HTTP proxy, as start.sh does.
    /// </summary>
    public static class Loaded
    {
        private static readonly object gate = new object();

        public static Excel.Application App
        {
            get
            {
                lock (gate)
                {
                    if (ExcelHost.AddIn == null)
                    {
                        StartWebServices();
                        ExcelHost.Start(WriteCsv("Places.csv",
                            "Name,Latitude,Longitude,Country\n" +
                            "Paris,48.8566,2.3522,France\nBerlin,52.52,13.405,Germany\nMadrid,40.4168,-3.7038,Spain\n" +
                            "Rome,41.9028,12.4964,Italy\nVienna,48.2082,16.3738,Austria\n"));
                    }
                    return ExcelHost.App;
                }
            }
        }

        /// <summary>The web-services stand-in's output, one line per request it answered.</summary>
        public static StringWriter WebLog = new StringWriter();

        private static void StartWebServices()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Loaded).Assembly.Location), "../../../../stubs/WebServices/bin/Debug/net48/WebServices.exe"));
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            string first = server.StandardOutput.ReadLine();
            if (first == null || !first.StartsWith("listening")) throw new InvalidOperationException("web-services stand-in: " + first);
            new System.Threading.Thread(() =>
            {
                string line;
                while ((line = server.StandardOutput.ReadLine()) != null) lock (WebLog) WebLog.WriteLine(line);
            }) { IsBackground = true }.Start();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch { } };
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:" + port);
        }

        public static string WriteCsv(string name, string text)
        {
            string dir = Path.Combine(Path.GetTempPath(), "evrovo-tests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }
    }
}
