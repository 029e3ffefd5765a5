/*
 * Identifies a map item by its data table name and 1-based item number, converting to and from the
 * tab-separated string that EvrovoMapItem parses.
 */
using Evrovo.Utility;
using System;

namespace Evrovo
{
    public class EvrovoMapItemIdentifier
    {
        private string dataTableName;
        private int dataItemNumber;

        public EvrovoMapItemIdentifier(string evrovoItemIdentifier)
        {
            // Splitting at the last tab lets a table name contain tabs: "Sales\t12" gives table
            // Sales and number 12, and ToString rebuilds that string. A string with no tab makes
            // Substring throw.
            int n = evrovoItemIdentifier.LastIndexOf('\t');
            dataTableName = evrovoItemIdentifier.Substring(0, n);
            dataItemNumber = Convert.ToInt32(evrovoItemIdentifier.Substring(n + 1));
        }

        public EvrovoMapItemIdentifier(string dataTableName, int dataItemNumber)
        {
            this.dataTableName = dataTableName;
            this.dataItemNumber = dataItemNumber;
        }

        public string DataTableName
        {
            get
            {
                return dataTableName;
            }
            set
            {
                dataTableName = value;
            }
        }

        public int DataItemNumber
        {
            get
            {
                return dataItemNumber;
            }
            set
            {
                dataItemNumber = value;
            }
        }

        public override string ToString()
        {
            return dataTableName + '\t' + dataItemNumber;
        }
    }
}
