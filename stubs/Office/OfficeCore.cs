// Stand-in for Microsoft.Office.Core (office.dll): the enums and the custom document
// properties that the add-in uses, kept in memory with the workbook.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }

    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }

    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public class DocumentProperty
    {
        public string Name { get; internal set; }
        public object Value { get; set; }
    }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> items = new List<DocumentProperty>();

        public int Count { get { return items.Count; } }

        public DocumentProperty this[object index]
        {
            get
            {
                if (index is int) return items[(int)index - 1];
                DocumentProperty p = items.Find(i => i.Name == (string)index);
                if (p == null) throw new System.ArgumentException("Invalid procedure call or argument");
                return p;
            }
        }

        /// <summary>
        /// Type, LinkToContent and LinkSource are ignored in this stub, so the value keeps whatever
        /// .NET type it was given, unlike Office, which stores the property as the given type.
        /// </summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            if (items.Exists(i => i.Name == Name)) throw new System.ArgumentException("A property with this name already exists");
            DocumentProperty p = new DocumentProperty { Name = Name, Value = Value };
            items.Add(p);
            return p;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
