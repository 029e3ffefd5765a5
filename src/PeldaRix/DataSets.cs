/*
 * Lets COM callers create, look up, delete and enable or disable data sets, with each method
 * building its own EvrovoDataTables to work on.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace PeldaRix
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DataSets
    {
        public DataSets() { }

        public DataSet Create(string name = "", string worksheet = "", int pinIcon = -1, string dataRange = "",
            int latitudeColumn = -1, int longitudeColumn = -1, int labelColumn = -1, int numericColumn = -1, int dataType = 1,
            bool enabled = true, bool firstRowHeadings = true)
        {
            // A null or empty name skips the duplicate check; a name already in use makes Create
            // return null instead of a data set.
            if (name != null && name != "")
            {
                EvrovoDataTables dataTables = new EvrovoDataTables();
                if (dataTables.Exists(name))
                {
                    return null;
                }
            }
            DataSet dataSet = new DataSet();
            
            dataSet.Name = name;
            dataSet.Worksheet = worksheet;
            dataSet.PinIcon = pinIcon;
            dataSet.DataRange = dataRange;
            // Any negative column number is stored as -1, so -5 and -1 both mean that no column is
            // set.
            dataSet.LatitudeColumn = (latitudeColumn < 0 ? -1 : latitudeColumn);
            dataSet.LongitudeColumn = (longitudeColumn < 0 ? -1 : longitudeColumn);
            dataSet.LabelColumn = (labelColumn < 0 ? -1 : labelColumn);
            dataSet.NumericColumn = (numericColumn < 0 ? -1 : numericColumn);
            dataSet.DataType = dataType;
            dataSet.Enabled = enabled;
            dataSet.FirstRowHeadings = firstRowHeadings;

            return dataSet;
        }

        public DataSet Find(string name)
        {
            EvrovoDataTables dataTables = new EvrovoDataTables();
            EvrovoDataTable table = dataTables.Find(name);
            // An unknown name gives null.
            return table == null ? null : new DataSet(table);
        }

        public void Delete(string name)
        {
            EvrovoDataTables dataTables = new EvrovoDataTables();
            dataTables.Delete(name);
        }

        public void DisableAll()
        {
            EvrovoDataTables dataTables = new EvrovoDataTables();
            foreach (EvrovoDataTable dataTable in dataTables)
            {
                dataTable.enabled = false;
                // Each table is saved as soon as it changes, so an exception partway leaves the
                // earlier tables already disabled.
                dataTable.Save();
            }
        }

        public void EnableAll()
        {
            EvrovoDataTables dataTables = new EvrovoDataTables();
            foreach (EvrovoDataTable dataTable in dataTables)
            {
                dataTable.enabled = true;
                dataTable.Save();
            }
        }
    }
}
