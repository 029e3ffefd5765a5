/*
 * Tests that drive each map export of the add-in through its ribbon buttons or pane menu item,
 * then check what ends up on the clipboard, in the working directory, or in the Office document
 * the export opens. WithPaneShown makes the map task pane visible for the length of one export and
 * then restores it. Modal dialogs raised during an export are answered by OnDialog, which polls
 * from a Windows Forms timer and handles the first modal form it finds. One test replaces the
 * resources class's private resource manager with RedHeader, so the header image becomes a solid
 * red block whose position can be measured.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PeldaRix;
using Xunit;
using Word = Microsoft.Office.Interop.Word;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Tests
{
    /// <summary>The map exports (ribbon and pane menu), with the map pane shown.</summary>
    public class ExportTests
    {
        [Fact]
        public void Export_image_puts_the_map_with_the_header_on_the_clipboard()
        {
            // Reading App starts the host with the add-in if it is not loaded yet, so each test
            // can run on its own.
            var app = Loaded.App;
            // The header placeholder is blank, so a red one is put in its place to see where it is drawn.
            FieldInfo man = typeof(PeldaRix.Properties.Resources).GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic);
            // The original manager is kept so that the finally block can restore it and later
            // tests see the real resources.
            object kept = man.GetValue(null);
            man.SetValue(null, new RedHeader());
            try
            {
                Bitmap shot = (Bitmap)WithPaneShown(() => { Globals.Ribbons.EvrovoRibbon.cmdExportImage.PerformClick(); return ClipboardImage(); });
                Assert.Equal(Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Size, shot.Size);
                // The red header is 160 by 20 pixels, so it fills columns Width-160 to Width-1 and
                // rows 0 to 19. These two corners being red and column Width-161 not being red
                // shows that it is drawn flush with the top-right corner.
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(shot.Width - 160, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(shot.Width - 1, 19).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(shot.Width - 161, 0).ToArgb());
            }
            finally
            {
                man.SetValue(null, kept);
            }
        }

        [Fact]
        public void Save_as_pdf_writes_the_typed_title_and_the_image()
        {
            var app = Loaded.App;
            // Listing the existing PDFs first lets the new one be found by set difference. Single
            // then fails if the export wrote no file or more than one.
            string[] before = Directory.GetFiles(ThisAddIn.WorkingDirectory(), "evrovo*.pdf");
            // Where the clipboard gives no picture back, the export then says so; that message is closed.
            Timer error = null;
            // The title dialog is filled in and accepted. Only then is a second poller started,
            // for the error message that may follow.
            OnDialog(f => { frmUserInput input = (frmUserInput)f; input.textBox1.Text = "Places (Europe)"; ((Button)input.AcceptButton).PerformClick(); error = OnDialog(m => m.Close()); });
            WithPaneShown(() => { Globals.Ribbons.EvrovoRibbon.cmdSavePdf.PerformClick(); return null; });
            // If no message appeared, this stops the second poller so it cannot close a dialog
            // opened by a later test.
            error.Dispose();
            string pdf = Directory.GetFiles(ThisAddIn.WorkingDirectory(), "evrovo*.pdf").Except(before).Single();
            try
            {
                // A single-byte code page keeps each byte as one character, so PDF operators can
                // be matched as plain text.
                string text = File.ReadAllText(pdf, System.Text.Encoding.GetEncoding(1252));
                Assert.Matches(@"^evrovo[A-Z]{10}\.pdf$", Path.GetFileName(pdf));
                // Parentheses inside a PDF literal string are escaped with a backslash, so the
                // typed title shows up as (Places \(Europe\)) before the Tj text operator.
                Assert.Contains(@"(Places \(Europe\)) Tj", text);
                Assert.EndsWith("%%EOF\n", text);
                // Mono gives no picture back from its own clipboard (Clipboard.GetImage is null), so
                // there the export has no image for the PDF; where the clipboard gives it back, one.
                Assert.Equal(Clipboard.GetImage() != null ? 1 : 0, Regex.Matches(text, "/Subtype /Image").Count);
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void Copy_to_Word_from_the_ribbon_and_the_pane_menu_pastes_the_map_into_a_new_shown_document()
        {
            var app = Loaded.App;
            // The pane's menu item is a private field, so it is read by reflection from the task
            // pane control.
            ToolStripItem paneExport = (ToolStripItem)typeof(PeldaRix.Evrovo).GetField("exportWordMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Globals.ThisAddIn.TaskPaneControl1);
            foreach (Action click in new Action[] { Globals.Ribbons.EvrovoRibbon.cmdCopyWord.PerformClick, paneExport.PerformClick })
            {
                // The newest Word instance is the one the export created, and Single asserts that
                // it holds exactly one document.
                Word.Document doc = (Word.Document)WithPaneShown(() => { click(); return Word.Application.Instances.Last().Documents.Cast<Word.Document>().Single(); });
                doc.Viewer.Close();
                Assert.True(doc.Application.Visible);
                // Matching the browser size shows the map was pasted unscaled.
                Assert.Equal(Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Size, doc.PastedImages.Single().Size);
            }
        }

        [Fact]
        public void Copy_to_PowerPoint_pastes_the_map_onto_a_new_slide_titled_Evrovo_export()
        {
            var app = Loaded.App;
            PowerPoint.Presentation show = (PowerPoint.Presentation)WithPaneShown(() =>
            {
                Globals.Ribbons.EvrovoRibbon.cmdCopyPowerPoint.PerformClick();
                return PowerPoint.Application.Instances.Last().Presentations.Cast<PowerPoint.Presentation>().Single();
            });
            show.Viewer.Close();
            PowerPoint.Slide slide = show.Slides.Cast<PowerPoint.Slide>().Single();
            Assert.Equal("Evrovo export", slide.Title);
            Assert.Equal(Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Size, slide.PastedImages.Single().Size);
        }

        [Fact]
        public void Print_shows_the_print_dialog()
        {
            var app = Loaded.App;
            string shown = null;
            // Closing the dialog lets the print call return. Its caption is recorded for the
            // assertion below.
            OnDialog(f => { shown = f.Text; f.Close(); });
            WithPaneShown(() => { Globals.Ribbons.EvrovoRibbon.cmdPrint.PerformClick(); return null; });
            Assert.Equal("Print", shown);
        }

        // ---------------------------------------------------------------- helpers

        /// <summary>Runs the export with the map pane shown, then puts the pane back as it was.</summary>
        private static object WithPaneShown(Func<object> export)
        {
            // The previous visibility is restored in finally, even when the export throws.
            bool was = Globals.ThisAddIn.TaskPane.Visible;
            Globals.ThisAddIn.TaskPane.Visible = true;
            try { return export(); }
            finally { Globals.ThisAddIn.TaskPane.Visible = was; }
        }

        /// <summary>Handles the next modal window that opens (the export's dialog) once.</summary>
        private static Timer OnDialog(Action<Form> handle)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
            // a modal dialog's own loop is running.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null) return;
                // The timer is disposed before the handler runs, so the handler is called only
                // once even if it opens another modal window.
                timer.Dispose();
                handle(dialog);
            };
            timer.Start();
            return timer;
        }

        /// <summary>The clipboard's picture; under Mono, which gives none back to this process, the
        /// one it keeps (read as the Office stand-ins read it).</summary>
        private static Image ClipboardImage()
        {
            // When Clipboard.GetImage returns null, the image is taken by reflection from the
            // static GetImage method of StandInClipboard in the Word interop assembly.
            return Clipboard.GetImage() ?? (Image)typeof(Word.Application).Assembly.GetType("Microsoft.Office.Interop.StandInClipboard").GetMethod("GetImage").Invoke(null, null);
        }

        private class RedHeader : ResourceManager
        {
            public RedHeader() : base("PeldaRix.Properties.Resources", typeof(ThisAddIn).Assembly) { }

            public override object GetObject(string name, CultureInfo culture)
            {
                // Every other resource name is passed through unchanged to the real resources.
                if (name != "newHeadertext") return base.GetObject(name, culture);
                Bitmap header = new Bitmap(160, 20);
                using (Graphics g = Graphics.FromImage(header)) g.Clear(Color.Red);
                return header;
            }
        }
    }
}
