// Stand-in for the DevExpress XtraBars bar manager (commercial, not served by any registry here):
// each visible bar shows as a WinForms ToolStrip in its dock control, with a button per linked item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Standalone, Bottom }
    public enum BarCanDockStyle { Bottom }
    public enum BarItemVisibility { Always, Never }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class ItemCollection<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (T item in items) Add(item); }
    }

    public class Bars : ItemCollection<Bar>
    {
        private readonly BarManager m_Manager;
        internal Bars(BarManager manager) { m_Manager = manager; }
        public Bar this[string barName] { get { return this.FirstOrDefault(b => b.BarName == barName); } }
        protected override void InsertItem(int index, Bar item)
        {
            item.Manager = m_Manager;
            base.InsertItem(index, item);
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        private object m_Images;

        public BarManager(IContainer container)
        {
            container.Add(this);
            Bars = new Bars(this);
        }

        public Bars Bars { get; }
        public Collection<BarDockControl> DockControls { get; } = new Collection<BarDockControl>();
        public ItemCollection<BarItem> Items { get; } = new ItemCollection<BarItem>();
        public Control Form { get; set; }
        /// <summary>
        /// MainMenu and StatusBar are only stored here and change no drawing, whereas in DevExpress
        /// they make a bar the form's main menu or status bar.
        /// </summary>
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>An ImageList; an item's ImageIndex points into it.</summary>
        public object Images
        {
            get { return m_Images; }
            set { m_Images = value; foreach (Bar bar in Bars) bar.Show(); }
        }

        public void BeginInit() { }
        public void EndInit() { foreach (Bar bar in Bars) bar.Show(); }
    }

    /// <summary>
    /// These options are only stored here and no strip reads them, while DevExpress bars follow
    /// them when drawn.
    /// </summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
    }

    public class Bar
    {
        private bool m_Visible = true;
        private ToolStrip m_Strip;
        internal BarManager Manager;

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public ItemCollection<LinkPersistInfo> LinksPersistInfo { get; } = new ItemCollection<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; Show(); }
        }

        /// <summary>Puts the bar's strip in its dock control, once the manager has one, and sizes
        /// that control to the visible strips.</summary>
        internal void Show()
        {
            // Every dock style but Bottom, Standalone included, goes to the top dock control here;
            // DevExpress puts a standalone bar in a standalone dock control of its own.
            System.Windows.Forms.DockStyle side = DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top;
            BarDockControl dock = Manager?.DockControls.FirstOrDefault(d => d.Dock == side);
            if (dock == null) return;
            if (m_Strip == null)
            {
                m_Strip = new ToolStrip { Dock = System.Windows.Forms.DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Text = Text };
                foreach (LinkPersistInfo link in LinksPersistInfo) m_Strip.Items.Add(link.Item.CreateButton());
                dock.Controls.Add(m_Strip);
            }
            m_Strip.ImageList = Manager.Images as ImageList;
            m_Strip.Visible = m_Visible;
            dock.Height = Manager.Bars.Where(b => b.m_Strip != null && b.m_Visible && b.m_Strip.Parent == dock).Sum(b => b.m_Strip.Height);
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemImageOptions { public int ImageIndex { get; set; } = -1; }

    public class BarItem
    {
        private readonly List<ToolStripButton> m_Buttons = new List<ToolStripButton>();
        private string m_Caption, m_Hint;
        private BarItemVisibility m_Visibility;

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public string Caption { get { return m_Caption; } set { m_Caption = value; Update(); } }
        public string Hint { get { return m_Hint; } set { m_Hint = value; Update(); } }
        public BarItemVisibility Visibility { get { return m_Visibility; } set { m_Visibility = value; Update(); } }

        internal ToolStripButton CreateButton()
        {
            ToolStripButton button = new ToolStripButton();
            button.Click += (sender, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            m_Buttons.Add(button);
            Update();
            return button;
        }

        private void Update()
        {
            foreach (ToolStripButton button in m_Buttons)
            {
                button.Name = Name;
                button.Text = Caption;
                button.ToolTipText = Hint;
                button.ImageIndex = ImageOptions.ImageIndex;
                button.Available = Visibility != BarItemVisibility.Never;
            }
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking
{
    // Imported by exnWBS and otherwise unused: this type only makes the namespace exist.
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraBars.Localization
{
    // Imported by exnWBS and otherwise unused: this type only makes the namespace exist.
    internal static class NamespaceMarker { }
}
