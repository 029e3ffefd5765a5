/*
 * Checks the state the host leaves after loading the add-in: a single ribbon with the Evrovo tab,
 * and a right-docked map pane 600 wide for the workbook. It also checks that the dock buttons move
 * the pane, that the edition follows the stored product key and that settings survive a locked
 * settings file. Each test first reads Loaded.App so the add-in has been loaded before anything
 * else is touched.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using PeldaRix;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Host_loads_the_add_in_with_its_ribbon_and_map_pane()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            Assert.Same(ribbon, ExcelHost.Ribbons.Single());
            Assert.Equal("EVROVO", ribbon.Tabs.Single().Label.ToUpper());
            Assert.Contains(ribbon.grpData.Items, i => i == ribbon.cmdAddData);

            CustomTaskPane pane = ExcelHost.PanesOf(app.Workbooks[1]).Single();
            Assert.IsType<PeldaRix.Evrovo>(pane.Control);
            Assert.Equal(MsoCTPDockPosition.msoCTPDockPositionRight, pane.DockPosition);
            Assert.Equal(600, pane.Width);
            Assert.NotNull(ExcelHost.ComAddIns["Evrovo"].Object);
        }

        [Fact]
        public void Dock_buttons_move_the_pane_and_keep_one_dock_toggle_checked()
        {
            var app = Loaded.App;
            EvrovoRibbon ribbon = Globals.Ribbons.EvrovoRibbon;
            try
            {
                ribbon.cmdDockLeft.PerformClick();
                Assert.Equal(MsoCTPDockPosition.msoCTPDockPositionLeft, Globals.ThisAddIn.TaskPane.DockPosition);
                Assert.True(ribbon.cmdDockLeft.Checked);
                Assert.False(ribbon.cmdDockRight.Checked);
            }
            finally
            {
                // Docking back to the right restores the default other tests expect. The assertion
                // after finally confirms that this restore worked.
                ribbon.cmdDockRight.PerformClick();
            }
            Assert.Equal(MsoCTPDockPosition.msoCTPDockPositionRight, Globals.ThisAddIn.TaskPane.DockPosition);
        }

        [Fact]
        public void Edition_comes_from_the_stored_product_key()
        {
            var app = Loaded.App;
            Assert.Equal(global::Evrovo.Utility.Utility.GetVersion(EvrovoSettings.Default.ProductKey), Globals.ThisAddIn.CurrentVersion);
            // A string that is not a product key yields the Viewer edition.
            Assert.Equal(ThisAddIn.EvrovoVersion.Viewer, global::Evrovo.Utility.Utility.GetVersion("not a product key"));
        }

        [Fact]
        public void A_settings_file_another_program_holds_at_start_is_kept_and_read_when_free()
        {
            var app = Loaded.App;
            string file = global::Evrovo.Utility.Utility.GetExecutingAssemblyLocation() + "\\EvrovoSettings.xml";
            EvrovoSettings.Save();
            string saved = File.ReadAllText(file);
            // the settings are read once, at the first use after start; this makes the next use read them
            FieldInfo loaded = typeof(EvrovoSettings).GetField("loaded", BindingFlags.Static | BindingFlags.NonPublic);
            System.Collections.Generic.List<System.Type> shown;
            string after;
            try
            {
                // FileShare.None keeps the file locked while the stream is open. Reading Default
                // then opens exactly one UnexpectedError window, must still return settings and
                // must leave the file unchanged.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    loaded.SetValue(null, false);
                    shown = WorkbookStateTests.Opened(() => Assert.NotNull(EvrovoSettings.Default));
                }
            }
            finally
            {
                after = File.ReadAllText(file);
                // The file's earlier content is written back even if the test fails.
                File.WriteAllText(file, saved);
            }
            Assert.Equal(new[] { typeof(global::Evrovo.Utility.UnexpectedError) }, shown);
            Assert.Equal(saved, after);
            Assert.NotNull(EvrovoSettings.Default);
            // Once the lock is released, Default is read again and loaded ends up true.
            Assert.True((bool)loaded.GetValue(null));
        }
    }
}
