/*
 * Keeps per-workbook state for an Excel add-in. Each WorkbookData pairs a workbook with its task
 * pane, map settings and ribbon toggle values, and WorkbookDataList finds entries by workbook. A
 * new WorkbookData binds to whichever workbook is active when it is constructed, so entries should
 * be created while their target workbook is active.
 */
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Core;
using PeldaRix;
using System.Windows.Forms;
using System.Collections.Generic;
using Evrovo;


namespace PeldaRix
{
    public class WorkbookData
    {
        public Microsoft.Office.Interop.Excel.Workbook Workbook;
        public Evrovo TaskPaneControl1;
        public Microsoft.Office.Tools.CustomTaskPane TaskPaneValue;
        public string CurLatLng;
        public bool Clustering;
        public bool Heatmap;
        public List<LatitudeLongitude> Polygon;
        public string RibbonFindLocation;
        public bool RibbonShowMap;
        public bool RibbonDockLeft;
        public bool RibbonDockRight;
        public bool RibbonDockTop;
        public bool RibbonDockBottom;
        public bool RibbonUndock;
        public int RibbonHeatmapSize;
        public int RibbonHeatmapIntensity;
        public bool RibbonShowPins;
        public bool RibbonPinLabels;
        public bool RibbonPinClustering;
        public bool RibbonAutoRefreshMap;

        public WorkbookData() : base()
        {
            CurLatLng = "";
            // Clustering starts on, while Heatmap and every Ribbon field keep the C# defaults of
            // false or 0.
            Clustering = true;
            Polygon = new List<LatitudeLongitude>();
            // Globals.ThisAddIn must already be assigned, or this line throws
            // NullReferenceException.
            Workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
        }

    }

    public class WorkbookDataList : List<WorkbookData>
    {
        /// <summary>
        /// Scans in list order and returns the first entry whose Workbook is the same object
        /// reference, or null when none match.
        /// </summary>
        public PeldaRix.WorkbookData Find(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            foreach (WorkbookData item in this)
            {
                if(item.Workbook == workbook)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same reference scan as Find but reports only whether a match exists.
        /// </summary>
        public bool Exists(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            foreach (WorkbookData item in this)
            {
                if (item.Workbook == workbook)
                {
                    return true;
                }
            }
            return false;
        }

    }


}
