// Stand-in for the Outlook primary interop assembly (Microsoft.Office.Interop.Outlook): only the
// types and members the add-in calls. A mail item lives in memory; adding an attachment copies
// the file's bytes at that moment, as Outlook does, and Display shows the mail in a small window
// (subject, body, attachment file names). Tests read what was made through
// Application.Instances, Application.Items, MailItem.Attachments (FileName, PathName, Data),
// MailItem.SaveCount and MailItem.Displayed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public class Application
    {
        /// <summary>Every Application created in this process, oldest first.</summary>
        public static readonly List<Application> Instances = new List<Application>();

        public Application()
        {
            Items = new List<MailItem>();
            lock (Instances) Instances.Add(this);
        }

        /// <summary>Stand-in: the items created through CreateItem, in order.</summary>
        public List<MailItem> Items { get; private set; }

        /// <summary>Only mail items are supported. Typed, so that the result can be assigned to a
        /// MailItem without a cast, as the add-in does.</summary>
        public MailItem CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem) throw new NotSupportedException("Only mail items are supported by this stand-in.");
            MailItem m = new MailItem(this);
            Items.Add(m);
            return m;
        }
    }

    public class MailItem
    {
        internal MailItem(Application app)
        {
            Application = app;
            Attachments = new Attachments();
            Subject = "";
            Body = "";
            To = "";
        }

        public Application Application { get; private set; }
        public Attachments Attachments { get; private set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string To { get; set; }

        /// <summary>Stand-in: how many times Save was called.</summary>
        public int SaveCount { get; private set; }
        public bool Saved { get { return SaveCount > 0; } }

        /// <summary>Stand-in: whether Display was called, and the window it showed.</summary>
        public bool Displayed { get; private set; }
        public Form Viewer { get; private set; }
        /// <summary>Stand-in: why the window could not be shown (no display, ...), or null.</summary>
        public Exception ViewerError { get; private set; }

        public void Save() { SaveCount++; }

        /// <summary>Modal (true) shows the window as a dialog; otherwise it is shown and left open.</summary>
        public void Display(object Modal = null)
        {
            Displayed = true;
            try
            {
                string text = "Subject: " + Subject + Environment.NewLine + "To: " + To + Environment.NewLine + Environment.NewLine + Body;
                Viewer = new Form { Text = (Subject.Length > 0 ? Subject : "Untitled") + " - Message", Width = 520, Height = 360 };
                ListBox list = new ListBox { Dock = DockStyle.Bottom, Height = 100 };
                foreach (Attachment a in Attachments) list.Items.Add(a.FileName);
                Viewer.Controls.Add(new TextBox { Text = text, Multiline = true, ReadOnly = true, Dock = DockStyle.Fill });
                Viewer.Controls.Add(list);
                Viewer.Controls.Add(new Label { Text = "Attachments:", Dock = DockStyle.Bottom });
                if (Modal is bool && (bool)Modal) Viewer.ShowDialog(); else Viewer.Show();
                ViewerError = null;
            }
            catch (Exception ex)
            {
                ViewerError = ex;
            }
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> items = new List<Attachment>();

        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in Outlook.</summary>
        public Attachment this[int index] { get { return items[index - 1]; } }

        /// <summary>Source is a file path; its bytes are read now. Throws if the file cannot be read.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string path = Source as string;
            if (path == null) throw new COMException("Only file attachments are supported by this stand-in.");
            Attachment a = new Attachment(path, File.ReadAllBytes(path), DisplayName as string);
            items.Add(a);
            return a;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Attachment
    {
        internal Attachment(string path, byte[] data, string displayName)
        {
            PathName = path;
            // The add-in builds Windows paths, so both separators end the folder part.
            FileName = path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            DisplayName = displayName ?? FileName;
            Data = data;
            PropertyAccessor = new PropertyAccessor();
        }

        public string FileName { get; private set; }
        public string PathName { get; private set; }
        public string DisplayName { get; set; }
        public int Size { get { return Data.Length; } }
        public PropertyAccessor PropertyAccessor { get; private set; }

        /// <summary>Stand-in: the file's bytes as they were when attached.</summary>
        public byte[] Data { get; private set; }
    }

    public class PropertyAccessor
    {
        /// <summary>Stand-in: the properties set so far, by schema name. None is set at first.</summary>
        public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        /// <summary>Throws, as Outlook does, for a property that has no value.</summary>
        public object GetProperty(string SchemaName)
        {
            object v;
            if (!Properties.TryGetValue(SchemaName, out v)) throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
            return v;
        }

        public void SetProperty(string SchemaName, object Value) { Properties[SchemaName] = Value; }
    }
}
