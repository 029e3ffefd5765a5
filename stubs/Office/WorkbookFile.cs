// Part of the Excel stand-in: reads a .csv file as a workbook of one sheet, and reads and writes
// the stand-in's own saved form of a workbook (an XML file holding every sheet, hidden ones too,
// their cells, hidden rows and the custom document properties).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    internal static class WorkbookFile
    {
        internal static Workbook Read(Application app, string path)
        {
            path = System.IO.Path.GetFullPath(path);
            string text = File.ReadAllText(path);
            Workbook wb = new Workbook(app, System.IO.Path.GetFileName(path), path);
            if (text.TrimStart().StartsWith("<"))
            {
                XElement root = XElement.Parse(text);
                // Every custom property comes back as a string in this stub, whatever its type
                // when saved, unlike Excel, which keeps the property's type.
                foreach (XElement p in root.Elements("property"))
                    wb.CustomDocumentProperties.Add((string)p.Attribute("name"), false, MsoDocProperties.msoPropertyTypeString, (string)p, null);
                foreach (XElement s in root.Elements("sheet"))
                {
                    Worksheet ws = wb.Worksheets.AddNamed((string)s.Attribute("name"));
                    ws.Visible = (XlSheetVisibility)Enum.Parse(typeof(XlSheetVisibility), (string)s.Attribute("visible"));
                    foreach (XElement r in s.Elements("hidden")) ws.hiddenRows.Add((int)r.Attribute("row"));
                    foreach (XElement c in s.Elements("c"))
                    {
                        Cell cell = ws.GetCell((int)c.Attribute("r"), (int)c.Attribute("col"), true);
                        string type = (string)c.Attribute("t");
                        cell.Value = type == "n" ? (object)double.Parse(c.Value, CultureInfo.InvariantCulture)
                            : type == "b" ? (object)bool.Parse(c.Value) : type == "s" ? c.Value : null;
                        cell.NumberFormat = (string)c.Attribute("format") ?? "General";
                        cell.Hyperlink = (string)c.Attribute("link");
                    }
                }
                string active = (string)root.Attribute("active");
                wb.activeSheet = wb.Worksheets.items.FirstOrDefault(w => w.Name == active) ?? wb.Worksheets.items.FirstOrDefault();
            }
            else
            {
                wb.FileFormat = XlFileFormat.xlCSV;
                Worksheet ws = wb.Worksheets.AddNamed(System.IO.Path.GetFileNameWithoutExtension(path));
                int row = 0;
                foreach (List<string> fields in ReadCsv(text))
                {
                    row++;
                    for (int col = 0; col < fields.Count; col++)
                    {
                        double d;
                        string f = fields[col];
                        // Each field becomes a double or else text in this stub, unlike Excel,
                        // which also turns dates, percentages and TRUE or FALSE into typed values
                        // when it opens a CSV.
                        ws.SetValue(row, col + 1, double.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : f);
                    }
                }
            }
            wb.Saved = true;
            return wb;
        }

        private static IEnumerable<List<string>> ReadCsv(string text)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else field.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { fields.Add(field.ToString()); field.Clear(); }
                else if (ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    fields.Add(field.ToString()); field.Clear();
                    yield return fields;
                    fields = new List<string>();
                }
                else field.Append(ch);
            }
            if (field.Length > 0 || fields.Count > 0) { fields.Add(field.ToString()); yield return fields; }
        }

        /// <summary>
        /// Always writes the stub's XML form, even for a workbook read from CSV, unlike Excel,
        /// which saves an xlCSV workbook as CSV text of the active sheet.
        /// </summary>
        internal static void Write(Workbook wb, string path)
        {
            XElement root = new XElement("workbook", new XAttribute("active", wb.activeSheet == null ? "" : wb.activeSheet.Name));
            foreach (DocumentProperty p in wb.CustomDocumentProperties)
                root.Add(new XElement("property", new XAttribute("name", p.Name), Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            foreach (Worksheet ws in wb.Worksheets.items)
            {
                XElement s = new XElement("sheet", new XAttribute("name", ws.Name), new XAttribute("visible", ws.Visible.ToString()));
                foreach (int r in ws.hiddenRows.OrderBy(r => r)) s.Add(new XElement("hidden", new XAttribute("row", r)));
                foreach (Cell c in ws.cells.Values.OrderBy(c => c.Row).ThenBy(c => c.Column))
                {
                    XElement e = new XElement("c", new XAttribute("r", c.Row), new XAttribute("col", c.Column));
                    // Values other than double, bool and null are written as text in this stub, so
                    // a DateTime comes back as a string, unlike Excel, which keeps a date as a
                    // number.
                    if (c.Value is double) { e.Add(new XAttribute("t", "n")); e.Value = ((double)c.Value).ToString("R", CultureInfo.InvariantCulture); }
                    else if (c.Value is bool) { e.Add(new XAttribute("t", "b")); e.Value = c.Value.ToString(); }
                    else if (c.Value != null) { e.Add(new XAttribute("t", "s")); e.Value = Convert.ToString(c.Value, CultureInfo.InvariantCulture); }
                    if (c.NumberFormat != "General") e.Add(new XAttribute("format", c.NumberFormat));
                    if (c.Hyperlink != null) e.Add(new XAttribute("link", c.Hyperlink));
                    s.Add(e);
                }
                root.Add(s);
            }
            root.Save(path);
        }
    }
}
