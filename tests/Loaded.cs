using System.IO;
using Host;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in loaded once per test run into the Excel stand-in, exactly as the host program
    /// loads it, on a workbook of five places (the add-in's Globals take one add-in per process).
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
                        ExcelHost.Start(WriteCsv("Places.csv",
                            "Name,Latitude,Longitude,Country\n" +
                            "Paris,48.8566,2.3522,France\nBerlin,52.52,13.405,Germany\nMadrid,40.4168,-3.7038,Spain\n" +
                            "Rome,41.9028,12.4964,Italy\nVienna,48.2082,16.3738,Austria\n"));
                    }
                    return ExcelHost.App;
                }
            }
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
