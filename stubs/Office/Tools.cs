// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Excel and
// Microsoft.VisualStudio.Tools.Applications.Runtime): the add-in base class with the lifecycle the
// generated ThisAddIn code overrides, the application factory, custom task panes and the VSTO view
// of a worksheet. The host program (stubs/Host) drives the lifecycle through IEntryPoint.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { }
    }

    /// <summary>What the runtime calls on an add-in, in this order, as VSTO does.</summary>
    public interface IEntryPoint
    {
        void Initialize();
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string cacheKey);
        void StopCaching(object hostItem, string cacheKey);
        bool IsCached(object hostItem, string cacheKey);
        bool NeedsFill(object hostItem, string cacheKey);
    }
}

namespace Microsoft.Office.Tools
{
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public class Factory
    {
        private RibbonFactory ribbonFactory;
        public RibbonFactory GetRibbonFactory() { return ribbonFactory ?? (ribbonFactory = new RibbonFactory()); }
    }

    public abstract class AddInBase : Component, IEntryPoint
    {
        private readonly Factory factory;
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.factory = factory;
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>
        /// Always null in this stub, where VSTO hands the add-in the cached-data provider of its
        /// host.
        /// </summary>
        protected ICachedDataProvider DataHost { get { return null; } }

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual void OnStartup() { if (Startup != null) Startup(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { if (Shutdown != null) Shutdown(this, EventArgs.Empty); }
        protected virtual object RequestComAddInAutomationService() { return null; }

        /// <summary>Creates every ribbon class of the add-in's assembly, as the VSTO runtime does.</summary>
        protected virtual IRibbonExtension[] CreateRibbonObjects()
        {
            return GetType().Assembly.GetTypes()
                .Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (IRibbonExtension)Activator.CreateInstance(t)).ToArray();
        }

        /// <summary>
        /// The cookie is ignored in this stub: the object is asked of the service provider by type
        /// alone, whereas VSTO uses the cookie to find the host item.
        /// </summary>
        protected T GetHostItem<T>(Type type, string cookie) { return (T)serviceProvider.GetService(type); }

        public void BeginInit() { }
        public void EndInit() { }

        void IEntryPoint.Initialize() { Initialize(); }
        void IEntryPoint.InitializeDataBindings() { InitializeDataBindings(); }
        void IEntryPoint.FinishInitialization()
        {
            factory.GetRibbonFactory().Ribbons.AddRange(CreateRibbonObjects().Cast<RibbonBase>());
            FinishInitialization();
        }
        void IEntryPoint.OnShutdown() { OnShutdown(); }

        /// <summary>What Excel's COM add-ins list hands a macro as the add-in's Object.</summary>
        public object GetAutomationObject() { return RequestComAddInAutomationService(); }
    }

    public class CustomTaskPane : IDisposable
    {
        private int width = 200, height = 200;
        private bool visible;
        private MsoCTPDockPosition dockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;

        internal CustomTaskPane(UserControl control, string title) { Control = control; Title = title; }

        public UserControl Control { get; private set; }
        public string Title { get; private set; }
        /// <summary>
        /// Any width or height is accepted in this stub whatever the dock position, unlike Office,
        /// which throws on setting Width for a pane docked top or bottom and Height for one docked
        /// left or right.
        /// </summary>
        public int Width { get { return width; } set { width = value; Changed(); } }
        public int Height { get { return height; } set { height = value; Changed(); } }
        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) return; visible = value; Changed(); if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty); }
        }
        public MsoCTPDockPosition DockPosition
        {
            get { return dockPosition; }
            set { if (dockPosition == value) return; dockPosition = value; Changed(); if (DockPositionChanged != null) DockPositionChanged(this, EventArgs.Empty); }
        }

        public event EventHandler VisibleChanged;
        public event EventHandler DockPositionChanged;
        /// <summary>For the host: raised when size, place or visibility changed.</summary>
        public event EventHandler LayoutChanged;
        private void Changed() { if (LayoutChanged != null) LayoutChanged(this, EventArgs.Empty); }

        public void Dispose() { Control.Dispose(); }
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
    {
        private readonly List<CustomTaskPane> items = new List<CustomTaskPane>();

        /// <summary>For the host: raised when the add-in adds a pane.</summary>
        public static event EventHandler PaneAdded;

        public int Count { get { return items.Count; } }
        public CustomTaskPane this[int index] { get { return items[index]; } }

        public CustomTaskPane Add(UserControl control, string title)
        {
            CustomTaskPane pane = new CustomTaskPane(control, title);
            items.Add(pane);
            if (PaneAdded != null) PaneAdded(pane, EventArgs.Empty);
            return pane;
        }

        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
        public IEnumerator<CustomTaskPane> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class SmartTagCollection : IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public class ApplicationFactory : Microsoft.Office.Tools.Factory
    {
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object host, object hostItem, string primaryCookie, string identifier, object container)
        {
            return new CustomTaskPaneCollection();
        }

        public SmartTagCollection CreateSmartTagCollection(object host, object hostItem, string primaryCookie, string identifier, object container)
        {
            return new SmartTagCollection();
        }

        /// <summary>
        /// A new wrapper on each call in this stub, unlike VSTO, which gives back the same host
        /// item for a sheet; named ranges still carry over because ControlCollection keeps them per
        /// interop sheet in a static table.
        /// </summary>
        public Worksheet GetVstoObject(Excel.Worksheet worksheet) { return new Worksheet(worksheet); }
    }

    /// <summary>VSTO's view of a worksheet: the interop sheet's members plus its controls.</summary>
    public class Worksheet
    {
        private readonly Excel.Worksheet inner;
        internal Worksheet(Excel.Worksheet inner) { this.inner = inner; Controls = new ControlCollection(inner); }

        public Excel.Worksheet InnerObject { get { return inner; } }
        public string Name { get { return inner.Name; } set { inner.Name = value; } }
        public Excel.Range Cells { get { return inner.Cells; } }
        public Excel.Range Rows { get { return inner.Rows; } }
        public Excel.Range Columns { get { return inner.Columns; } }
        public Excel.RangeAccessor Range { get { return inner.Range; } }
        public Excel.Range get_Range(object Cell1, object Cell2 = null) { return inner.get_Range(Cell1, Cell2); }
        public Excel.Range UsedRange { get { return inner.UsedRange; } }
        public ControlCollection Controls { get; private set; }
        public void Activate() { inner.Activate(); }
    }

    /// <summary>A named range VSTO keeps on a sheet; its Change event fires when a cell inside it is edited.</summary>
    public class NamedRange
    {
        internal NamedRange(Excel.Range range, string name) { InnerObject = range; Name = name; }
        public string Name { get; private set; }
        public Excel.Range InnerObject { get; private set; }
        public event Excel.DocEvents_ChangeEventHandler Change;
        internal void OnChange(Excel.Range target) { if (Change != null) Change(target); }
    }

    /// <summary>The controls VSTO has added to a worksheet, by name. They live as long as the sheet.</summary>
    public class ControlCollection
    {
        private static readonly Dictionary<Excel.Worksheet, Dictionary<string, NamedRange>> bySheet = new Dictionary<Excel.Worksheet, Dictionary<string, NamedRange>>();
        private readonly Excel.Worksheet sheet;

        internal ControlCollection(Excel.Worksheet sheet)
        {
            this.sheet = sheet;
            if (!bySheet.ContainsKey(sheet))
            {
                bySheet[sheet] = new Dictionary<string, NamedRange>();
                sheet.Change += target =>
                {
                    foreach (NamedRange n in bySheet[sheet].Values.ToList())
                        if (target.Row <= n.InnerObject.Row + n.InnerObject.Rows.Count - 1 && n.InnerObject.Row <= target.Row + target.Rows.Count - 1
                            && target.Column <= n.InnerObject.Column + n.InnerObject.Columns.Count - 1 && n.InnerObject.Column <= target.Column + target.Columns.Count - 1)
                            n.OnChange(target);
                };
            }
        }

        private Dictionary<string, NamedRange> Items { get { return bySheet[sheet]; } }
        public int Count { get { return Items.Count; } }
        public bool Contains(string name) { return Items.ContainsKey(name); }
        /// <summary>
        /// A name already in use is silently replaced in this stub, and no workbook name is created
        /// in Excel, unlike VSTO, which throws for a duplicate control name.
        /// </summary>
        public NamedRange AddNamedRange(Excel.Range range, string name) { return Items[name] = new NamedRange(range, name); }
        public void Remove(string name) { Items.Remove(name); }
    }
}

namespace Microsoft.Office.Tools.Excel.Extensions
{
    internal static class ExtensionsMarker { }
}
