// Stand-in for the PowerPoint primary interop assembly (Microsoft.Office.Interop.PowerPoint):
// only the types and members the add-in calls. A presentation lives in memory; a slide gets the
// placeholders of its layout, pasting takes the image or text from the WinForms clipboard, and a
// presentation added with a window (or once the application is made visible) is shown in a small
// window listing its slides (title, pasted pictures). Tests read what was made through
// Application.Instances, Presentations, Slides, Slide.Title and Slide.PastedImages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideLayout { ppLayoutTitle = 1, ppLayoutText = 2, ppLayoutTwoColumnText = 3, ppLayoutTitleOnly = 11, ppLayoutBlank = 12 }

    public enum PpPasteDataType { ppPasteDefault = 0, ppPasteBitmap = 1, ppPasteText = 7 }

    public class Application
    {
        /// <summary>Every Application created in this process, oldest first.</summary>
        public static readonly List<Application> Instances = new List<Application>();

        private MsoTriState visible = MsoTriState.msoFalse;

        public Application()
        {
            Presentations = new Presentations(this);
            lock (Instances) Instances.Add(this);
        }

        public Presentations Presentations { get; private set; }

        /// <summary>Setting it to msoTrue shows a window for every presentation.</summary>
        public MsoTriState Visible
        {
            get { return visible; }
            set { visible = value; foreach (Presentation p in Presentations) p.UpdateViewer(); }
        }
    }

    public class Presentations : IEnumerable
    {
        private readonly List<Presentation> items = new List<Presentation>();

        internal Presentations(Application app) { Application = app; }

        public Application Application { get; private set; }
        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in PowerPoint.</summary>
        public Presentation this[int index] { get { return items[index - 1]; } }

        /// <summary>With a window (the default), the presentation is shown at once.</summary>
        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation p = new Presentation(Application, "Presentation" + (items.Count + 1), WithWindow == MsoTriState.msoTrue);
            items.Add(p);
            p.UpdateViewer();
            return p;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Presentation
    {
        private readonly bool withWindow;

        internal Presentation(Application app, string name, bool withWindow)
        {
            Application = app;
            Name = name;
            this.withWindow = withWindow;
            SlideMaster = new Master();
            Slides = new Slides(this);
        }

        public Application Application { get; private set; }
        public string Name { get; private set; }
        public Master SlideMaster { get; private set; }
        public Slides Slides { get; private set; }

        /// <summary>Stand-in: the window showing the presentation, once shown.</summary>
        public Form Viewer { get; private set; }
        /// <summary>Stand-in: why the window could not be shown (no display, ...), or null.</summary>
        public Exception ViewerError { get; private set; }

        internal void UpdateViewer()
        {
            if (!withWindow && Application.Visible != MsoTriState.msoTrue) return;
            try
            {
                if (Viewer == null || Viewer.IsDisposed)
                {
                    Viewer = new Form { Text = Name + " - PowerPoint", Width = 720, Height = 540 };
                    Viewer.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false });
                }
                Control panel = Viewer.Controls[0];
                panel.Controls.Clear();
                foreach (Slide s in Slides)
                {
                    panel.Controls.Add(new Label { Text = "Slide " + s.SlideIndex + ": " + s.Title, AutoSize = true, Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 14) });
                    foreach (Image img in s.PastedImages)
                        panel.Controls.Add(new PictureBox { Image = img, SizeMode = PictureBoxSizeMode.AutoSize });
                }
                Viewer.Show();
                ViewerError = null;
            }
            catch (Exception ex)
            {
                ViewerError = ex;
            }
        }
    }

    public class Master
    {
        internal Master() { CustomLayouts = new CustomLayouts(); }

        public CustomLayouts CustomLayouts { get; private set; }
    }

    public class CustomLayouts : IEnumerable
    {
        // The layouts of a new blank presentation, in order.
        private static readonly string[] names =
        {
            "Title Slide", "Title and Content", "Section Header", "Two Content", "Comparison", "Title Only",
            "Blank", "Content with Caption", "Picture with Caption", "Title and Vertical Text", "Vertical Title and Text"
        };
        private readonly List<CustomLayout> items = new List<CustomLayout>();

        internal CustomLayouts()
        {
            foreach (string n in names) items.Add(new CustomLayout(n, n == "Blank" ? 0 : n == "Title Only" ? 1 : 2));
        }

        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in PowerPoint.</summary>
        public CustomLayout this[int index] { get { return items[index - 1]; } }
        /// <summary>The layout enum is taken as a 1-based index, as the add-in does.</summary>
        public CustomLayout this[PpSlideLayout index] { get { return this[(int)index]; } }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class CustomLayout
    {
        internal CustomLayout(string name, int placeholders) { Name = name; Placeholders = placeholders; }

        public string Name { get; set; }
        internal int Placeholders { get; private set; }
    }

    public class Slides : IEnumerable
    {
        private readonly List<Slide> items = new List<Slide>();

        internal Slides(Presentation p) { Parent = p; }

        public Presentation Parent { get; private set; }
        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in PowerPoint.</summary>
        public Slide this[int index] { get { return items[index - 1]; } }

        /// <summary>Index is 1-based and may be at most Count + 1.</summary>
        public Slide AddSlide(int Index, CustomLayout pCustomLayout)
        {
            if (Index < 1 || Index > items.Count + 1) throw new COMException("Slides.AddSlide : Index out of bounds.");
            Slide s = new Slide(Parent, pCustomLayout);
            items.Insert(Index - 1, s);
            Parent.UpdateViewer();
            return s;
        }

        internal int IndexOf(Slide s) { return items.IndexOf(s) + 1; }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Slide
    {
        internal Slide(Presentation p, CustomLayout layout)
        {
            Parent = p;
            CustomLayout = layout;
            Shapes = new Shapes(this);
            for (int i = 0; i < layout.Placeholders; i++) Shapes.AddShape(new Shape(this, i == 0 ? "Title 1" : "Content Placeholder " + (i + 1)));
        }

        public Presentation Parent { get; private set; }
        public CustomLayout CustomLayout { get; private set; }
        public Shapes Shapes { get; private set; }
        public int SlideIndex { get { return Parent.Slides.IndexOf(this); } }

        /// <summary>Stand-in: the text of the first shape, or "" if it has none.</summary>
        public string Title { get { return Shapes.Count > 0 ? Shapes[1].TextFrame.TextRange.Text : ""; } }

        /// <summary>Stand-in: the pictures pasted onto the slide, in order.</summary>
        public List<Image> PastedImages
        {
            get
            {
                List<Image> list = new List<Image>();
                foreach (Shape sh in Shapes) if (sh.Picture != null) list.Add(sh.Picture);
                return list;
            }
        }
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();

        internal Shapes(Slide s) { Parent = s; }

        public Slide Parent { get; private set; }
        public int Count { get { return items.Count; } }
        /// <summary>1-based, as in PowerPoint.</summary>
        public Shape this[int index] { get { return items[index - 1]; } }

        internal void AddShape(Shape s) { items.Add(s); }

        /// <summary>Pastes the clipboard onto the slide: its picture if it has one (unless text is
        /// asked for), else its text. The other options are ignored. Throws as PowerPoint does when
        /// there is nothing to paste.</summary>
        public Shape PasteSpecial(PpPasteDataType DataType = PpPasteDataType.ppPasteDefault, MsoTriState DisplayAsIcon = MsoTriState.msoFalse, string IconFileName = "", int IconIndex = 0, string IconLabel = "", MsoTriState Link = MsoTriState.msoFalse)
        {
            Shape s = new Shape(Parent, "Picture " + (items.Count + 1));
            Image img = DataType != PpPasteDataType.ppPasteText ? StandInClipboard.GetImage() : null;
            if (img != null) s.Picture = img;
            else if (DataType != PpPasteDataType.ppPasteBitmap && Clipboard.ContainsText()) { s.Name = "TextBox " + (items.Count + 1); s.TextFrame.TextRange.Text = Clipboard.GetText(); }
            else throw new COMException("Shapes.PasteSpecial : Clipboard is empty or contains data which may not be pasted here.");
            items.Add(s);
            Parent.Parent.UpdateViewer();
            return s;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Shape
    {
        internal Shape(Slide slide, string name)
        {
            Name = name;
            TextFrame = new TextFrame(slide);
        }

        public string Name { get; set; }
        public TextFrame TextFrame { get; private set; }

        /// <summary>Stand-in: the pasted picture, or null.</summary>
        public Image Picture { get; internal set; }
    }

    public class TextFrame
    {
        internal TextFrame(Slide slide) { TextRange = new TextRange(slide); }

        public TextRange TextRange { get; private set; }
    }

    public class TextRange
    {
        private readonly Slide slide;
        private string text = "";

        internal TextRange(Slide slide) { this.slide = slide; Font = new Font(); }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; slide.Parent.UpdateViewer(); }
        }

        public Font Font { get; private set; }
    }

    public class Font
    {
        internal Font() { Name = "Calibri"; Size = 18; }

        public string Name { get; set; }
        public float Size { get; set; }
    }
}
