// Stand-in for the VSTO ribbon (Microsoft.Office.Tools.Ribbon): the ribbon objects the add-in's
// designer code creates, with their events. The host program shows them and calls PerformClick,
// PerformSelect and PerformTextChange when the user uses them, as Office does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        internal RibbonControlEventArgs(RibbonControl control) { Control = control; }
        public RibbonControl Control { get; private set; }
    }

    public class RibbonUIEventArgs : EventArgs { }

    public interface IRibbonExtension { }

    public class RibbonFactory
    {
        /// <summary>The ribbons the runtime created for the add-in.</summary>
        public List<RibbonBase> Ribbons { get; private set; }
        public RibbonFactory() { Ribbons = new List<RibbonBase>(); }

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonBox CreateRibbonBox() { return new RibbonBox(); }
        public RibbonLabel CreateRibbonLabel() { return new RibbonLabel(); }
        public RibbonEditBox CreateRibbonEditBox() { return new RibbonEditBox(); }
        public RibbonDropDown CreateRibbonDropDown() { return new RibbonDropDown(); }
        public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
        public RibbonSeparator CreateRibbonSeparator() { return new RibbonSeparator(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonToggleButton CreateRibbonToggleButton() { return new RibbonToggleButton(); }
    }

    public abstract class RibbonBase : Component, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory) { Factory = factory; Tabs = new List<RibbonTab>(); }

        public RibbonFactory Factory { get; private set; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; private set; }
        public event RibbonUIEventHandler Load;

        /// <summary>For the host: raised once when the ribbon is shown.</summary>
        public void PerformLoad() { if (Load != null) Load(this, new RibbonUIEventArgs()); }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }
        protected T GetRibbon<T>() where T : RibbonBase { return factory.Ribbons.OfType<T>().FirstOrDefault(); }
    }

    public abstract class RibbonComponent
    {
        private string label;
        private bool visible = true;

        public string Name { get; set; }
        public object Tag { get; set; }
        public string Label { get { return label; } set { label = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }

        /// <summary>For the host: raised when the add-in changes what the control shows.</summary>
        public event EventHandler Changed;
        protected void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        private bool enabled = true;
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        /// <summary>
        /// Setting ScreenTip or SuperTip raises no Changed in this stub, so the host does not see
        /// it after load, unlike Office, where the ribbon shows the new tip.
        /// </summary>
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        internal RibbonTab() { Groups = new List<RibbonGroup>(); }
        public List<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        internal RibbonGroup() { Items = new List<RibbonControl>(); }
        public List<RibbonControl> Items { get; private set; }
    }

    public class RibbonBox : RibbonControl
    {
        internal RibbonBox() { Items = new List<RibbonControl>(); }
        public List<RibbonControl> Items { get; private set; }
    }

    public class RibbonLabel : RibbonControl { internal RibbonLabel() { } }

    public class RibbonSeparator : RibbonControl { internal RibbonSeparator() { } }

    public class RibbonEditBox : RibbonControl
    {
        private string text = "";
        internal RibbonEditBox() { }
        public string Text { get { return text; } set { text = value ?? ""; OnChanged(); } }
        public int MaxLength { get; set; }
        public bool ShowLabel { get; set; } = true; // true by default, as in VSTO
        public string SizeString { get; set; }
        public event RibbonControlEventHandler TextChanged;

        /// <summary>For the host: the user typed text and left the box.</summary>
        public void PerformTextChange(string value) { text = value ?? ""; if (TextChanged != null) TextChanged(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonDropDownItem
    {
        internal RibbonDropDownItem() { }
        public string Label { get; set; }
        public object Tag { get; set; }
    }

    public class RibbonDropDown : RibbonControl
    {
        private int selected;
        internal RibbonDropDown() { Items = new List<RibbonDropDownItem>(); }
        /// <summary>
        /// Adding or removing items raises no Changed in this stub, so the host sees the list only
        /// as it was when last told of a change, unlike Office, which shows the current items.
        /// </summary>
        public List<RibbonDropDownItem> Items { get; private set; }
        public string SizeString { get; set; }
        public bool ShowLabel { get; set; } = true; // true by default, as in VSTO
        public int SelectedItemIndex { get { return selected; } set { selected = value; OnChanged(); } }
        public RibbonDropDownItem SelectedItem
        {
            get { return selected >= 0 && selected < Items.Count ? Items[selected] : null; }
            set { SelectedItemIndex = Items.IndexOf(value); }
        }
        public event RibbonControlEventHandler SelectionChanged;

        /// <summary>For the host: the user picked an item.</summary>
        public void PerformSelect(int index) { selected = index; OnChanged(); if (SelectionChanged != null) SelectionChanged(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonButton : RibbonControl
    {
        internal RibbonButton() { }
        /// <summary>
        /// ControlSize, Image, ImageName, OfficeImageId, ShowImage and ShowLabel raise no Changed
        /// in this stub, unlike the other properties here, so the host does not see later changes
        /// to them.
        /// </summary>
        public RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public string ImageName { get; set; }
        public string OfficeImageId { get; set; }
        public bool ShowImage { get; set; }
        public bool ShowLabel { get; set; } = true; // true by default, as in VSTO
        public event RibbonControlEventHandler Click;

        /// <summary>For the host: the user clicked the button.</summary>
        public virtual void PerformClick() { if (Click != null) Click(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonToggleButton : RibbonButton
    {
        private bool isChecked;
        internal RibbonToggleButton() { }
        public bool Checked { get { return isChecked; } set { isChecked = value; OnChanged(); } }

        /// <summary>For the host: a click flips Checked, then raises Click.</summary>
        public override void PerformClick() { Checked = !Checked; base.PerformClick(); }
    }
}
