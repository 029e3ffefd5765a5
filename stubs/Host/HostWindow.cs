// Stands in for Excel's application window: the add-in's ribbon built from its ribbon objects, the active
// sheet in a grid (select and edit cells), the sheet tabs, a small File/Window menu, the add-in's custom task
// panes docked beside the grid (or floating) with a title bar and a close [x], and a status line. User actions
// reach the Excel stand-in and the add-in's callbacks as Excel delivers them; a callback that throws is logged
// (ExcelHost.Guard) and its message shown in the status line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace Host
{
    public sealed class HostWindow : Form
    {
        private const int RowH = 26, ColH = 3 * RowH, GroupTop = 18;
        private readonly Excel.Application app;
        private readonly TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = GroupTop + ColH + 60 };
        private readonly Panel work = new Panel { Dock = DockStyle.Fill };
        private readonly Panel sheetArea = new Panel { Dock = DockStyle.Fill };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel sheetTabs = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 28, WrapContents = false };
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft, Text = "Ready" };
        private readonly ToolStripStatusLabel address = new ToolStripStatusLabel();
        private readonly ToolTip tips = new ToolTip();
        private readonly List<KeyValuePair<RibbonTab, TabPage>> tabs = new List<KeyValuePair<RibbonTab, TabPage>>();
        private readonly Dictionary<RibbonComponent, Control> views = new Dictionary<RibbonComponent, Control>();
        private readonly Dictionary<RibbonComponent, Control> inputs = new Dictionary<RibbonComponent, Control>();
        private readonly Dictionary<CustomTaskPane, Panel> frames = new Dictionary<CustomTaskPane, Panel>();
        private readonly Dictionary<CustomTaskPane, Splitter> splitters = new Dictionary<CustomTaskPane, Splitter>();
        private readonly Dictionary<CustomTaskPane, Form> floats = new Dictionary<CustomTaskPane, Form>();
        private Excel.Worksheet shownSheet;
        private bool refreshing, layingOut;

        public HostWindow(Excel.Application app)
        {
            this.app = app;
            ExcelHost.Window = this;
            Text = "Excel (stand-in)";
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.WorkingArea;
            MenuStrip menu = BuildMenu();
            BuildRibbon();
            BuildGrid();
            sheetArea.Controls.Add(grid);
            sheetArea.Controls.Add(sheetTabs);
            work.Controls.Add(sheetArea);
            StatusStrip strip = new StatusStrip();
            strip.Items.Add(status);
            strip.Items.Add(address);
            Controls.Add(work);
            Controls.Add(ribbon);
            Controls.Add(strip);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Action<string> show = text => { if (!IsDisposed) status.Text = text; };
            ExcelHost.Message += show;
            Action<CustomTaskPane> added = pane => LayoutPanes();
            ExcelHost.PaneAdded += added;
            FormClosed += (s, e) => { ExcelHost.Message -= show; ExcelHost.PaneAdded -= added; };
            Shown += (s, e) =>
            {
                foreach (RibbonBase rb in ExcelHost.Ribbons) ExcelHost.Guard("loading the ribbon " + rb.Name, rb.PerformLoad);
                RefreshAll();
            };
            RefreshAll();
        }

        public TabControl Ribbon { get { return ribbon; } }
        public DataGridView Grid { get { return grid; } }
        public string StatusText { get { return status.Text; } }
        /// <summary>The WinForms control showing a ribbon control (its input for an edit box or drop-down).</summary>
        public Control ControlFor(RibbonComponent c) { Control v; return inputs.TryGetValue(c, out v) || views.TryGetValue(c, out v) ? v : null; }
        /// <summary>The frame (title bar + pane.Control) hosting a task pane, once it was shown.</summary>
        public Control FrameOf(CustomTaskPane pane) { Panel f; return frames.TryGetValue(pane, out f) ? f : null; }

        /// <summary>Runs a user action that reaches the add-in, logs what it throws, then shows what it changed.</summary>
        private void Call(string what, Action action)
        {
            if (ExcelHost.Guard(what, action)) status.Text = "Ready";
            RefreshAll();
        }

        public void RefreshAll()
        {
            if (IsDisposed) return;
            Excel.Workbook wb = app.ActiveWorkbook;
            Text = (wb == null ? "" : wb.Name + " - ") + "Excel (stand-in)";
            foreach (KeyValuePair<RibbonComponent, Control> v in views.ToList()) Apply(v.Key);
            RefreshSheet();
            LayoutPanes();
        }

        // ---------------------------------------------------------------- menu
        private MenuStrip BuildMenu()
        {
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open...", null, (s, e) =>
            {
                using (OpenFileDialog d = new OpenFileDialog { Filter = "Workbooks (*.csv;*.xml;*.xlsx)|*.csv;*.xml;*.xlsx|All files (*.*)|*.*" })
                    if (d.ShowDialog(this) == DialogResult.OK) Call("opening " + d.FileName, () => app.Workbooks.Open(d.FileName));
            });
            file.DropDownItems.Add("&Save", null, (s, e) =>
            {
                Excel.Workbook wb = app.ActiveWorkbook;
                if (wb == null) return;
                // In Excel, Save writes a CSV workbook back as CSV. This stub instead sends CSV
                // workbooks to Save As, as well as any workbook whose FullName equals its Name.
                if (wb.FileFormat == Excel.XlFileFormat.xlCSV || wb.FullName == wb.Name) SaveAs(wb);
                else Call("saving " + wb.Name, () => wb.Save());
            });
            file.DropDownItems.Add("Save &As...", null, (s, e) => { if (app.ActiveWorkbook != null) SaveAs(app.ActiveWorkbook); });
            file.DropDownItems.Add("&Close workbook", null, (s, e) =>
            {
                Excel.Workbook wb = app.ActiveWorkbook;
                if (wb != null) Call("closing " + wb.Name, () => wb.Close());
            });
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            ToolStripMenuItem window = new ToolStripMenuItem("&Window");
            window.DropDownItems.Add("(none)");
            window.DropDownOpening += (s, e) =>
            {
                window.DropDownItems.Clear();
                foreach (Excel.Workbook wb in app.Workbooks)
                {
                    Excel.Workbook target = wb;
                    ToolStripMenuItem item = new ToolStripMenuItem(wb.Name) { Checked = wb == app.ActiveWorkbook };
                    item.Click += (s2, e2) => Call("switching to " + target.Name, () => app.Activate(target));
                    window.DropDownItems.Add(item);
                }
            };
            menu.Items.Add(file);
            menu.Items.Add(window);
            return menu;
        }

        private void SaveAs(Excel.Workbook wb)
        {
            // This stub's Save As offers only the workbook's name with an .xml extension, or any
            // file name. Excel offers its own formats, with .xlsx as the default.
            using (SaveFileDialog d = new SaveFileDialog { Filter = "Workbook (*.xml)|*.xml|All files (*.*)|*.*", FileName = System.IO.Path.ChangeExtension(wb.Name, ".xml") })
                if (d.ShowDialog(this) == DialogResult.OK) Call("saving " + wb.Name + " as " + d.FileName, () => wb.SaveAs(d.FileName));
        }

        // ---------------------------------------------------------------- ribbon
        private void BuildRibbon()
        {
            foreach (RibbonBase rb in ExcelHost.Ribbons)
                foreach (RibbonTab tab in rb.Tabs)
                {
                    TabPage page = new TabPage { Name = tab.Name };
                    page.Controls.Add(new Panel { Dock = DockStyle.Fill, AutoScroll = true });
                    foreach (RibbonGroup g in tab.Groups)
                    {
                        GroupBox box = new GroupBox { Name = g.Name, Height = GroupTop + ColH + 6 };
                        foreach (RibbonControl item in g.Items) box.Controls.Add(Make(item));
                        page.Controls[0].Controls.Add(box);
                        Watch(g, box);
                    }
                    tabs.Add(new KeyValuePair<RibbonTab, TabPage>(tab, page));
                    Watch(tab, page);
                }
            LayoutRibbon();
        }

        private void Watch(RibbonComponent rc, Control view)
        {
            view.Tag = rc;
            views[rc] = view;
            rc.Changed += (s, e) =>
            {
                if (IsDisposed) return;
                if (InvokeRequired) BeginInvoke((Action)(() => { Apply(rc); LayoutRibbon(); }));
                else { Apply(rc); LayoutRibbon(); }
            };
            Apply(rc);
        }

        private Control Make(RibbonControl rc)
        {
            Control view;
            // Only toggle buttons, buttons, edit boxes, drop-downs, boxes and separators get
            // working WinForms controls here. Any other kind of ribbon control falls through to a
            // plain text label that does nothing when clicked, where Excel draws and runs the real
            // control.
            if (rc is RibbonToggleButton)
            {
                RibbonToggleButton t = (RibbonToggleButton)rc;
                CheckBox c = new CheckBox { Appearance = Appearance.Button, AutoCheck = false, TextAlign = ContentAlignment.MiddleCenter };
                c.Click += (s, e) => Call("clicking " + t.Name, t.PerformClick);
                view = c;
            }
            else if (rc is RibbonButton)
            {
                RibbonButton b = (RibbonButton)rc;
                Button c = new Button();
                c.Click += (s, e) => Call("clicking " + b.Name, b.PerformClick);
                view = c;
            }
            else if (rc is RibbonEditBox)
            {
                RibbonEditBox eb = (RibbonEditBox)rc;
                TextBox t = new TextBox();
                t.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; Call("entering text in " + eb.Name, () => eb.PerformTextChange(t.Text)); } };
                t.Leave += (s, e) => { if (t.Text != eb.Text) Call("entering text in " + eb.Name, () => eb.PerformTextChange(t.Text)); };
                view = Labelled(rc, t);
            }
            else if (rc is RibbonDropDown)
            {
                RibbonDropDown dd = (RibbonDropDown)rc;
                ComboBox c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                c.SelectionChangeCommitted += (s, e) => { int i = c.SelectedIndex; Call("selecting in " + dd.Name, () => dd.PerformSelect(i)); };
                view = Labelled(rc, c);
            }
            else if (rc is RibbonBox)
            {
                view = new Panel();
                foreach (RibbonControl item in ((RibbonBox)rc).Items) view.Controls.Add(Make(item));
            }
            else if (rc is RibbonSeparator) view = new Label { BorderStyle = BorderStyle.Fixed3D };
            else view = new Label { TextAlign = ContentAlignment.MiddleLeft };
            view.Name = rc.Name;
            Watch(rc, view);
            return view;
        }

        private Control Labelled(RibbonControl rc, Control input)
        {
            inputs[rc] = input;
            Panel p = new Panel();
            p.Controls.Add(new Label { TextAlign = ContentAlignment.MiddleLeft });
            p.Controls.Add(input);
            return p;
        }

        /// <summary>Shows what the ribbon control says now (Label, Enabled, Checked, Text, selection, items).</summary>
        private void Apply(RibbonComponent rc)
        {
            Control view;
            if (!views.TryGetValue(rc, out view)) return;
            view.Enabled = !(rc is RibbonControl) || ((RibbonControl)rc).Enabled;
            // The tooltip here carries only ScreenTip, or the label when ScreenTip is null. Excel
            // also shows the SuperTip text below it.
            if (rc is RibbonControl) tips.SetToolTip(view, ((RibbonControl)rc).ScreenTip ?? rc.Label);
            if (rc is RibbonTab) { view.Text = rc.Label ?? rc.Name; return; }
            if (rc is RibbonGroup) { view.Text = rc.Label ?? ""; return; }
            if (rc is RibbonButton)
            {
                RibbonButton b = (RibbonButton)rc;
                bool large = b.ControlSize == RibbonControlSize.RibbonControlSizeLarge;
                ButtonBase c = (ButtonBase)view;
                // When a small button hides its label and has no Image, this stub shows the
                // OfficeImageId string as the button's text. Excel would draw the built-in icon
                // that id names.
                c.Text = b.ShowLabel || large ? b.Label : b.Image == null ? (b.OfficeImageId ?? b.Label) : "";
                if (b.Image == null) c.Image = null;
                else if (c.Image == null || !ReferenceEquals(c.Image.Tag, b.Image)) c.Image = new Bitmap(b.Image, large ? 32 : 16, large ? 32 : 16) { Tag = b.Image };
                c.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                if (view is CheckBox)
                {
                    CheckBox box = (CheckBox)view;
                    box.Checked = ((RibbonToggleButton)rc).Checked;
                    box.BackColor = box.Checked ? Color.LightSkyBlue : SystemColors.Control;
                }
            }
            else if (rc is RibbonEditBox)
            {
                RibbonEditBox eb = (RibbonEditBox)rc;
                view.Controls[0].Text = eb.ShowLabel ? eb.Label : "";
                if (!inputs[rc].Focused) inputs[rc].Text = eb.Text;
            }
            else if (rc is RibbonDropDown)
            {
                RibbonDropDown dd = (RibbonDropDown)rc;
                view.Controls[0].Text = dd.ShowLabel ? dd.Label : "";
                ComboBox c = (ComboBox)inputs[rc];
                string[] labels = dd.Items.Select(i => i.Label ?? "").ToArray();
                if (!labels.SequenceEqual(c.Items.Cast<string>())) { c.Items.Clear(); c.Items.AddRange(labels); }
                int sel = dd.SelectedItemIndex < labels.Length ? dd.SelectedItemIndex : -1;
                if (c.SelectedIndex != sel) c.SelectedIndex = sel;
            }
            else if (rc is RibbonLabel) view.Text = rc.Label;
        }

        private void LayoutRibbon()
        {
            TabPage current = ribbon.SelectedTab;
            List<TabPage> shown = tabs.Where(t => t.Key.Visible).Select(t => t.Value).ToList();
            if (!shown.SequenceEqual(ribbon.TabPages.Cast<TabPage>()))
            {
                ribbon.TabPages.Clear();
                foreach (TabPage p in shown) ribbon.TabPages.Add(p);
                if (current != null && shown.Contains(current)) ribbon.SelectedTab = current;
            }
            foreach (KeyValuePair<RibbonTab, TabPage> t in tabs)
            {
                Panel strip = (Panel)t.Value.Controls[0];
                int x = 2 + strip.AutoScrollPosition.X; // positions in a scrolled panel are relative to what shows
                foreach (GroupBox box in strip.Controls)
                {
                    RibbonGroup g = (RibbonGroup)box.Tag;
                    box.Visible = g.Visible;
                    if (!g.Visible) continue;
                    int col = 6, colW = 0, inCol = 0;
                    foreach (Control c in box.Controls)
                    {
                        RibbonComponent rc = (RibbonComponent)c.Tag;
                        c.Visible = rc.Visible;
                        if (!rc.Visible) continue;
                        bool tall = rc is RibbonSeparator || rc is RibbonButton && ((RibbonButton)rc).ControlSize == RibbonControlSize.RibbonControlSizeLarge;
                        Size s = Measure(c);
                        if (tall || inCol == 3) { col += colW + (colW > 0 ? 3 : 0); colW = 0; inCol = 0; }
                        c.Bounds = new Rectangle(col, GroupTop + inCol * RowH, s.Width, tall ? ColH : RowH - 2);
                        colW = Math.Max(colW, s.Width);
                        inCol = tall ? 3 : inCol + 1;
                    }
                    box.Bounds = new Rectangle(x, 2 + strip.AutoScrollPosition.Y, Math.Max(col + colW + 6, TextRenderer.MeasureText(box.Text, box.Font).Width + 16), GroupTop + ColH + 6);
                    x += box.Width + 3;
                }
            }
        }

        private Size Measure(Control c)
        {
            RibbonComponent rc = (RibbonComponent)c.Tag;
            int tw = string.IsNullOrEmpty(c.Text) ? 0 : TextRenderer.MeasureText(c.Text, c.Font).Width;
            if (rc is RibbonButton)
            {
                Image img = ((ButtonBase)c).Image;
                if (((RibbonButton)rc).ControlSize == RibbonControlSize.RibbonControlSizeLarge) return new Size(Math.Max(Math.Max(tw, img == null ? 0 : img.Width) + 10, 40), ColH);
                return new Size(Math.Max(tw + (img == null ? 0 : img.Width + 4) + 10, 26), RowH);
            }
            if (rc is RibbonBox)
            {
                int x = 0;
                foreach (Control child in c.Controls)
                {
                    child.Visible = ((RibbonComponent)child.Tag).Visible;
                    if (!child.Visible) continue;
                    Size s = Measure(child);
                    child.Bounds = new Rectangle(x, 0, s.Width, RowH - 2);
                    x += s.Width + 1;
                }
                return new Size(x, RowH);
            }
            if (rc is RibbonSeparator) return new Size(4, ColH);
            if (rc is RibbonEditBox || rc is RibbonDropDown)
            {
                string sizeString = rc is RibbonEditBox ? ((RibbonEditBox)rc).SizeString : ((RibbonDropDown)rc).SizeString;
                Control label = c.Controls[0], input = inputs[rc];
                int lw = string.IsNullOrEmpty(label.Text) ? 0 : TextRenderer.MeasureText(label.Text, label.Font).Width + 4;
                int iw = string.IsNullOrEmpty(sizeString) ? 140 : TextRenderer.MeasureText(sizeString, input.Font).Width + (input is ComboBox ? 30 : 10);
                label.Bounds = new Rectangle(0, 0, lw, RowH - 2);
                input.Bounds = new Rectangle(lw, 1, iw, RowH - 4);
                return new Size(lw + iw, RowH);
            }
            return new Size(tw + 6, RowH);
        }

        // ---------------------------------------------------------------- sheet
        private void BuildGrid()
        {
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = grid.AllowUserToResizeRows = false;
            grid.RowHeadersWidth = 56;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.CellValueNeeded += (s, e) =>
            {
                if (shownSheet != null) e.Value = (string)((Excel.Range)shownSheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1]).Text;
            };
            grid.CellValuePushed += (s, e) =>
            {
                Excel.Worksheet ws = shownSheet;
                Excel.Range cell = (Excel.Range)ws.Cells[e.RowIndex + 1, e.ColumnIndex + 1];
                string text = Convert.ToString(e.Value, CultureInfo.CurrentCulture) ?? "";
                double d;
                // Typed text becomes a double only when it parses as a number in the current
                // culture; anything else goes to Value2 as a string. Excel's own cell entry also
                // turns typed dates, percentages and TRUE or FALSE into values.
                object value = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? (object)d : text;
                BeginInvoke((Action)(() => Call("editing " + cell.get_Address(false, false), () => { cell.Value2 = value; app.OnSheetChange(ws, cell); })));
            };
            grid.SelectionChanged += (s, e) => { if (!refreshing) ExcelHost.Guard("selecting cells", SelectFromGrid); };
            // dragging selects a rectangle (Mono's grid does not do it by itself)
            Point anchor = new Point(-1, -1), reached = anchor;
            grid.CellMouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0 && (ModifierKeys & Keys.Shift) == 0) anchor = reached = new Point(e.ColumnIndex, e.RowIndex);
            };
            grid.MouseUp += (s, e) => anchor = new Point(-1, -1);
            grid.CellMouseMove += (s, e) =>
            {
                Point p = new Point(e.ColumnIndex, e.RowIndex);
                if (e.Button != MouseButtons.Left || anchor.X < 0 || p.X < 0 || p.Y < 0 || p == reached) return;
                reached = p;
                refreshing = true;
                grid.ClearSelection();
                for (int r = Math.Min(anchor.Y, p.Y); r <= Math.Max(anchor.Y, p.Y); r++)
                    for (int c = Math.Min(anchor.X, p.X); c <= Math.Max(anchor.X, p.X); c++)
                        if (grid.Rows[r].Visible) grid[c, r].Selected = true;
                refreshing = false;
                ExcelHost.Guard("selecting cells", SelectFromGrid);
            };
        }

        /// <summary>The rectangle around the grid's selected cells becomes app.Selection.</summary>
        private void SelectFromGrid()
        {
            if (shownSheet == null || grid.SelectedCells.Count == 0) return;
            IEnumerable<DataGridViewCell> cells = grid.SelectedCells.Cast<DataGridViewCell>();
            // The selection is reduced to the single rectangle that bounds every selected cell. A
            // Ctrl+click selection of separate cells therefore becomes one block, where Excel
            // keeps each area apart.
            int r1 = cells.Min(c => c.RowIndex) + 1, r2 = cells.Max(c => c.RowIndex) + 1, c1 = cells.Min(c => c.ColumnIndex) + 1, c2 = cells.Max(c => c.ColumnIndex) + 1;
            Excel.Range sel = shownSheet.Range[shownSheet.Cells[r1, c1], shownSheet.Cells[r2, c2]];
            app.Selection = sel;
            address.Text = sel.get_Address(false, false);
        }

        private void RefreshSheet()
        {
            refreshing = true;
            try
            {
                Excel.Workbook wb = app.ActiveWorkbook;
                Excel.Worksheet ws = wb == null ? null : (Excel.Worksheet)wb.ActiveSheet;
                foreach (Control c in sheetTabs.Controls.Cast<Control>().ToList()) c.Dispose();
                if (ws == null) { shownSheet = null; grid.RowCount = 0; grid.Columns.Clear(); address.Text = ""; return; }
                Excel.Range used = ws.UsedRange;
                // Unlike Excel's fixed sheet of 1,048,576 rows by 16,384 columns, this grid spans
                // only the used range plus 20 rows and 5 columns, with a minimum of 40 by 12. For
                // example, a used range of A1:C10 gives 40 rows and 12 columns, and B5:Z100 gives
                // 5+96-1+20 = 120 rows and 2+25-1+5 = 31 columns.
                int rows = Math.Max(used.Row + used.Rows.Count - 1 + 20, 40), cols = Math.Max(used.Column + used.Columns.Count - 1 + 5, 12);
                if (ws != shownSheet) { grid.RowCount = 0; shownSheet = ws; }
                while (grid.ColumnCount < cols)
                    grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Excel.Range.ColumnName(grid.ColumnCount + 1), SortMode = DataGridViewColumnSortMode.NotSortable, Width = 90 });
                while (grid.ColumnCount > cols) grid.Columns.RemoveAt(grid.ColumnCount - 1);
                if (grid.RowCount != rows) grid.RowCount = rows;
                for (int i = 0; i < rows; i++)
                {
                    DataGridViewRow row = grid.Rows[i];
                    if (!(row.HeaderCell.Value is string)) row.HeaderCell.Value = (i + 1).ToString(CultureInfo.InvariantCulture);
                    // Only hidden rows are mirrored here. A column hidden on the sheet still shows
                    // in this grid, whereas Excel hides it.
                    bool hidden = (bool)((Excel.Range)ws.Rows[i + 1]).Hidden;
                    if (row.Visible == hidden) try { row.Visible = !hidden; } catch (InvalidOperationException) { }
                }
                // show app.Selection when it is on this sheet, else A1 as Excel does
                Excel.Range sel = app.Selection as Excel.Range;
                if (sel == null || sel.Worksheet != ws) { sel = ws.Range["A1"]; app.Selection = sel; }
                grid.ClearSelection();
                // A selection that reaches past the grid, such as a whole column, is cut off at
                // the grid's last row and column. Only that part shows as selected, while Excel
                // highlights the whole range.
                int lastRow = Math.Min(sel.Row + sel.Rows.Count - 1, rows), lastCol = Math.Min(sel.Column + sel.Columns.Count - 1, cols);
                for (int r = sel.Row; r <= lastRow; r++)
                    for (int c = sel.Column; c <= lastCol; c++)
                        if (grid.Rows[r - 1].Visible) grid[c - 1, r - 1].Selected = true;
                address.Text = sel.get_Address(false, false);
                grid.Invalidate();
                foreach (Excel.Worksheet sheet in wb.Worksheets)
                {
                    if (sheet.Visible != Excel.XlSheetVisibility.xlSheetVisible) continue;
                    Excel.Worksheet target = sheet;
                    Button b = new Button { Text = sheet.Name, AutoSize = true, FlatStyle = FlatStyle.Flat, Name = "sheet:" + sheet.Name, BackColor = sheet == ws ? SystemColors.Window : SystemColors.Control };
                    if (sheet == ws) b.Font = new System.Drawing.Font(b.Font, FontStyle.Bold);
                    b.Click += (s, e) => Call("activating the sheet " + target.Name, target.Activate);
                    sheetTabs.Controls.Add(b);
                }
            }
            finally { refreshing = false; }
        }

        // ---------------------------------------------------------------- task panes
        private Panel FrameFor(CustomTaskPane pane)
        {
            Panel frame;
            if (frames.TryGetValue(pane, out frame)) return frame;
            Panel bar = new Panel { Dock = DockStyle.Top, Height = 24, BackColor = SystemColors.ControlDark };
            Button close = new Button { Text = "x", Dock = DockStyle.Right, Width = 26, FlatStyle = FlatStyle.Flat, Name = "close" };
            close.Click += (s, e) => Call("closing the pane " + pane.Title, () => pane.Visible = false);
            bar.Controls.Add(new Label { Text = pane.Title, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ControlLightLight });
            bar.Controls.Add(close);
            frame = new Panel { Name = "pane:" + pane.Title };
            pane.Control.Dock = DockStyle.Fill;
            frame.Controls.Add(pane.Control);
            frame.Controls.Add(bar);
            frames[pane] = frame;
            Splitter split = new Splitter { MinSize = 50 };
            split.SplitterMoved += (s, e) =>
            {
                if (layingOut) return;
                if (split.Dock == DockStyle.Left || split.Dock == DockStyle.Right) pane.Width = frame.Width; else pane.Height = frame.Height;
            };
            splitters[pane] = split;
            pane.LayoutChanged += (s, e) => { if (!IsDisposed) { if (InvokeRequired) BeginInvoke((Action)LayoutPanes); else LayoutPanes(); } };
            return frame;
        }

        /// <summary>Shows the active workbook's visible panes where their DockPosition says.</summary>
        private void LayoutPanes()
        {
            if (layingOut || IsDisposed) return;
            layingOut = true;
            try
            {
                List<Control> docked = new List<Control> { sheetArea };
                foreach (CustomTaskPane pane in ExcelHost.Panes)
                {
                    Panel frame = FrameFor(pane);
                    Form floating;
                    floats.TryGetValue(pane, out floating);
                    if (!pane.Visible || ExcelHost.WorkbookOf(pane) != app.ActiveWorkbook)
                    {
                        if (floating != null) floating.Hide();
                        continue;
                    }
                    if (pane.DockPosition == MsoCTPDockPosition.msoCTPDockPositionFloating)
                    {
                        if (floating == null)
                        {
                            floating = new Form { Text = pane.Title, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(Left + 200, Top + 200) };
                            floating.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Call("closing the pane " + pane.Title, () => pane.Visible = false); } };
                            floating.ResizeEnd += (s, e) => { pane.Width = floating.ClientSize.Width; pane.Height = floating.ClientSize.Height; };
                            floats[pane] = floating;
                        }
                        floating.ClientSize = new Size(pane.Width, pane.Height);
                        if (frame.Parent != floating) { frame.Dock = DockStyle.Fill; floating.Controls.Add(frame); }
                        frame.Controls[1].Visible = false; // the floating window's own title bar and close box serve
                        if (!floating.Visible) floating.Show(this);
                        continue;
                    }
                    if (floating != null) floating.Hide();
                    frame.Controls[1].Visible = true;
                    DockStyle dock = pane.DockPosition == MsoCTPDockPosition.msoCTPDockPositionLeft ? DockStyle.Left
                        : pane.DockPosition == MsoCTPDockPosition.msoCTPDockPositionTop ? DockStyle.Top
                        : pane.DockPosition == MsoCTPDockPosition.msoCTPDockPositionBottom ? DockStyle.Bottom : DockStyle.Right;
                    frame.Dock = splitters[pane].Dock = dock;
                    if (dock == DockStyle.Left || dock == DockStyle.Right) frame.Width = pane.Width; else frame.Height = pane.Height;
                    docked.Add(splitters[pane]);
                    docked.Add(frame);
                }
                // the last control docks first: each frame is outside its splitter, the sheet fills the rest
                if (!docked.SequenceEqual(work.Controls.Cast<Control>()))
                {
                    work.SuspendLayout();
                    foreach (Control c in work.Controls.Cast<Control>().Except(docked).ToList()) work.Controls.Remove(c);
                    for (int i = 0; i < docked.Count; i++)
                    {
                        if (docked[i].Parent != work) work.Controls.Add(docked[i]);
                        work.Controls.SetChildIndex(docked[i], i);
                    }
                    work.ResumeLayout(true);
                }
                else work.PerformLayout();
            }
            finally { layingOut = false; }
        }
    }
}
