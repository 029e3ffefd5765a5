// Stands in for Excel itself, the part that loads a VSTO add-in: it creates the Excel Application,
// loads the add-in through IEntryPoint as the VSTO runtime does, keeps the add-in's automation object
// in a COM add-ins list (what Application.COMAddIns.Item("Evrovo").Object gives a macro), opens the
// workbook, and remembers which workbook each custom task pane belongs to. Like Office, it logs an
// exception an add-in callback throws instead of dying. Start() does all this without a window, so
// tests can load the add-in exactly as the program does; Main() then shows HostWindow (Excel's window).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;

namespace Host
{
    /// <summary>One entry of Excel's COM add-ins list.</summary>
    public sealed class ComAddIn
    {
        internal ComAddIn(string progId, string description, object obj) { ProgId = progId; Description = description; Object = obj; Connect = true; }
        public string ProgId { get; private set; }
        public string Description { get; private set; }
        public bool Connect { get; private set; }
        /// <summary>The add-in's automation object (from RequestComAddInAutomationService).</summary>
        public object Object { get; private set; }
    }

    /// <summary>Excel's COM add-ins list: by ProgId (case-insensitive) or by 1-based position.</summary>
    public sealed class ComAddInList : IEnumerable<ComAddIn>
    {
        internal readonly List<ComAddIn> items = new List<ComAddIn>();
        public int Count { get { return items.Count; } }
        public ComAddIn this[int index] { get { return items[index - 1]; } }
        public ComAddIn this[string progId]
        {
            get
            {
                ComAddIn a = items.FirstOrDefault(i => string.Equals(i.ProgId, progId, StringComparison.OrdinalIgnoreCase));
                if (a == null) throw new ArgumentException("No COM add-in named " + progId);
                return a;
            }
        }
        public IEnumerator<ComAddIn> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public static class ExcelHost
    {
        private sealed class Services : IServiceProvider
        {
            private readonly Excel.Application app;
            public Services(Excel.Application app) { this.app = app; }
            public object GetService(Type serviceType) { return serviceType == typeof(Excel.Application) ? app : null; }
        }

        private static readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();
        private static readonly Dictionary<CustomTaskPane, Excel.Workbook> paneWorkbooks = new Dictionary<CustomTaskPane, Excel.Workbook>();

        static ExcelHost()
        {
            ComAddIns = new ComAddInList();
            Errors = new List<Exception>();
            // the sender is the pane; it belongs to the workbook active when the add-in added it
            CustomTaskPaneCollection.PaneAdded += (sender, e) =>
            {
                CustomTaskPane pane = (CustomTaskPane)sender;
                panes.Add(pane);
                paneWorkbooks[pane] = App == null ? null : App.ActiveWorkbook;
                if (PaneAdded != null) PaneAdded(pane);
            };
        }

        public static Excel.Application App { get; private set; }
        public static Microsoft.Office.Tools.Excel.ApplicationFactory Factory { get; private set; }
        public static PeldaRix.ThisAddIn AddIn { get; private set; }
        public static ComAddInList ComAddIns { get; private set; }
        /// <summary>The add-in's ribbons, as the runtime created them.</summary>
        public static List<RibbonBase> Ribbons { get { return Factory == null ? new List<RibbonBase>() : Factory.GetRibbonFactory().Ribbons; } }
        /// <summary>Every task pane the add-in added, in order.</summary>
        public static IList<CustomTaskPane> Panes { get { return panes.AsReadOnly(); } }
        /// <summary>The window, once Main (or a test) created one.</summary>
        public static HostWindow Window { get; internal set; }
        /// <summary>Every exception an add-in callback threw and the host caught.</summary>
        public static List<Exception> Errors { get; private set; }

        internal static event Action<CustomTaskPane> PaneAdded;
        internal static event Action<string> Message;

        public static Excel.Workbook WorkbookOf(CustomTaskPane pane)
        {
            Excel.Workbook wb;
            return paneWorkbooks.TryGetValue(pane, out wb) ? wb : null;
        }

        public static IEnumerable<CustomTaskPane> PanesOf(Excel.Workbook wb) { return panes.Where(p => WorkbookOf(p) == wb); }

        /// <summary>
        /// Creates the Application, loads the add-in (Initialize, InitializeDataBindings, FinishInitialization:
        /// ribbons created, Startup raised), asks for its automation object, then opens the workbook (a new empty
        /// one when the path is null). Once per process: the add-in's Globals take one add-in only.
        /// Failures while loading throw; a failure in the add-in's WorkbookOpen/WorkbookActivate handlers is logged.
        /// </summary>
        public static Excel.Application Start(string workbookPath)
        {
            if (AddIn != null) throw new InvalidOperationException("The add-in is already loaded in this process (its Globals take one add-in only).");
            if (workbookPath != null && !File.Exists(workbookPath)) throw new FileNotFoundException("No such workbook", workbookPath);
            App = new Excel.Application();
            Factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
            PeldaRix.ThisAddIn addIn = new PeldaRix.ThisAddIn(Factory, new Services(App));
            AddIn = addIn;
            IEntryPoint entry = addIn;
            entry.Initialize();
            entry.InitializeDataBindings();
            entry.FinishInitialization();
            ComAddIns.items.Add(new ComAddIn("Evrovo", "EVROVO", addIn.GetAutomationObject()));
            if (workbookPath != null) Guard("opening " + workbookPath, () => App.Workbooks.Open(workbookPath));
            else Guard("creating a workbook", () => App.Workbooks.Add());
            return App;
        }

        /// <summary>Unloads the add-in (IEntryPoint.OnShutdown), as Excel does when it closes.</summary>
        public static void Shutdown()
        {
            if (AddIn != null) Guard("shutting the add-in down", () => ((IEntryPoint)AddIn).OnShutdown());
        }

        /// <summary>Runs an add-in callback; an exception is logged with its stack trace and kept in Errors.</summary>
        public static bool Guard(string what, Action action)
        {
            try { action(); return true; }
            catch (Exception ex) { Log(what, ex); return false; }
        }

        public static void Log(string what, Exception ex)
        {
            if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            if (ex != null) Errors.Add(ex);
            Console.Error.WriteLine("[ExcelHost] exception while " + what + ": " + ex);
            if (Message != null) Message("Error while " + what + ": " + (ex == null ? "?" : ex.GetType().Name + ": " + ex.Message));
        }

        [STAThread]
        public static int Main(string[] args)
        {
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            System.Windows.Forms.Application.ThreadException += (s, e) => Log("running a callback", e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Log("running (unhandled)", e.ExceptionObject as Exception);
            try { Start(args.Length > 0 ? args[0] : null); }
            catch (Exception ex) { Log("loading the add-in", ex); return 1; }
            HostWindow window = new HostWindow(App);
            System.Windows.Forms.Application.Run(window);
            Shutdown();
            Console.Out.Flush();
            Console.Error.Flush();
            Environment.Exit(0);
            return 0;
        }
    }
}
