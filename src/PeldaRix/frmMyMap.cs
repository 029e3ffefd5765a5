/*
 * Lets the user pick a saved map in cmbSavedMaps and, on Plot, loads that file from the downloaded
 * MyMaps folder into the MyMap task pane browser and shows the add-in's task pane.
 */
using System;
using System.Windows;
using System.Linq.Expressions;
using System.Data.OleDb;
using System.Net.Sockets;
using System.Data.Sql;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace PeldaRix
{
    public partial class frmMyMap : System.Windows.Forms.Form
    {
        
        

        private void btnPlot_Click(object sender, EventArgs e)
        {
           // With no saved map selected there is nothing to plot.
           if (cmbSavedMaps.SelectedItem == null) return;
           // Blanks the browser before the chosen map is loaded.
           Globals.ThisAddIn.MyMapTaskPane.MapBrowser.Navigate("about:blank");
            // The selected item's string form is used as the file name.
            Globals.ThisAddIn.MyMapTaskPane.MapBrowser.Navigate(global::Evrovo.Folders.Utility.GetDownloadedMyMapFolder()+"\\DownloadedMyMaps\\" + cmbSavedMaps.SelectedItem);
            Globals.ThisAddIn.MyMapTaskPane.MapBrowser.Refresh();
            Globals.ThisAddIn.TaskPane.Visible = true;
        
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; it does nothing.
        /// </summary>
        private void frmMyMap_Load(object sender, EventArgs e)
        {


        }

        
    }
}
