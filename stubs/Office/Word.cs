// Stand-in for the Word primary interop assembly (Microsoft.Office.Interop.Word): only the
// types and members the add-in calls. A document lives in memory; pasting takes the image and
// text from the WinForms clipboard, and making the application visible shows each document in a
// small window (title, text, pasted pictures). Tests read what was made through
// Application.Instances, Application.Documents, Document.Text and Document.PastedImages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        /// <summary>Every Application created in this process, oldest first.</summary>
        public static readonly List<Application> Instances = new List<Application>();

        private bool visible;

        public Application()
        {
            Documents = new Documents(this);
            lock (Instances) Instances.Add(this);
        }

        public Documents Documents { get; private set; }

        /// <summary>Setting it to true shows a window for every open document.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (Document d in Documents) d.UpdateViewer();
            }
        }
    }

    public class Documents : IEnumerable
    {
        private readonly List<Document> items = new List<Document>();
        private int created;

        internal Documents(Application app) { Parent = app; }

        public Application Parent { get; private set; }
        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in Word.</summary>
        public Document this[int index] { get { return items[index - 1]; } }

        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            Document d = new Document(Parent, "Document" + (++created));
            items.Add(d);
            d.UpdateViewer();
            return d;
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return Add(Template, NewTemplate, DocumentType, Visible);
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class _Document
    {
        private readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        internal _Document(Application app, string name)
        {
            Application = app;
            Name = name;
            PastedImages = new List<Image>();
        }

        public Application Application { get; private set; }
        public string Name { get; private set; }

        /// <summary>Stand-in: the text of the document.</summary>
        public string Text { get { return text.ToString(); } }

        /// <summary>Stand-in: the pictures pasted into the document, in order.</summary>
        public List<Image> PastedImages { get; private set; }

        /// <summary>Stand-in: the window showing the document, once the application is visible.</summary>
        public Form Viewer { get; private set; }

        /// <summary>Stand-in: why the window could not be shown (no display, ...), or null.</summary>
        public Exception ViewerError { get; private set; }

        /// <summary>Start and End are ignored: the range is always the whole document.</summary>
        public Range Range(object Start = null, object End = null)
        {
            return new Range((Document)this);
        }

        public Range Range(ref object Start, ref object End)
        {
            return Range(Start, End);
        }

        internal void AppendText(string s) { text.Append(s); UpdateViewer(); }
        internal void SetText(string s) { text.Length = 0; text.Append(s); UpdateViewer(); }
        internal void AddImage(Image img) { PastedImages.Add(img); UpdateViewer(); }

        internal void UpdateViewer()
        {
            if (!Application.Visible) return;
            try
            {
                if (Viewer == null || Viewer.IsDisposed)
                {
                    Viewer = new Form { Text = Name + " - Word", Width = 640, Height = 480 };
                    Viewer.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false });
                }
                Control panel = Viewer.Controls[0];
                panel.Controls.Clear();
                panel.Controls.Add(new Label { Text = Text, AutoSize = true, MaximumSize = new Size(600, 0) });
                foreach (Image img in PastedImages)
                    panel.Controls.Add(new PictureBox { Image = img, SizeMode = PictureBoxSizeMode.AutoSize });
                Viewer.Show();
                ViewerError = null;
            }
            catch (Exception ex)
            {
                ViewerError = ex;
            }
        }
    }

    public class Document : _Document
    {
        internal Document(Application app, string name) : base(app, name) { }
    }

    public class Range
    {
        internal Range(Document doc) { Document = doc; }

        public Document Document { get; private set; }

        public string Text
        {
            get { return Document.Text; }
            set { Document.SetText(value ?? ""); }
        }

        /// <summary>Pastes the clipboard: its picture if it has one, else its text. The options
        /// are ignored. Throws as Word does when there is nothing to paste.</summary>
        public void PasteSpecial(object IconIndex = null, object Link = null, object Placement = null, object DisplayAsIcon = null, object DataType = null, object IconFileName = null, object IconLabel = null)
        {
            Image img = StandInClipboard.GetImage();
            if (img != null) { Document.AddImage(img); return; }
            if (Clipboard.ContainsText()) { Document.AppendText(Clipboard.GetText()); return; }
            throw new COMException("The specified data type is unavailable.");
        }

        public void PasteSpecial(ref object IconIndex, ref object Link, ref object Placement, ref object DisplayAsIcon, ref object DataType, ref object IconFileName, ref object IconLabel)
        {
            PasteSpecial(IconIndex, Link, Placement, DisplayAsIcon, DataType, IconFileName, IconLabel);
        }
    }
}

namespace Microsoft.Office.Interop
{
    /// <summary>Reads the picture on the WinForms clipboard for the Word and PowerPoint stand-ins.
    /// Mono's X11 clipboard keeps a picture set by this process but gives back null for it, so
    /// there the picture is read from where Mono keeps it.</summary>
    internal static class StandInClipboard
    {
        public static Image GetImage()
        {
            if (!Clipboard.ContainsImage()) return null;
            Image img = Clipboard.GetImage();
            if (img != null) return img;
            const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            try
            {
                Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
                object data = x11 == null ? null : x11.GetField("Clipboard", any).GetValue(null);
                return data == null ? null : data.GetType().GetField("image_source", any).GetValue(data) as Image;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
