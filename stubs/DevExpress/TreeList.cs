// Stand-in for the DevExpress XtraTreeList control (commercial, not served by any registry here):
// a TreeList written on a WinForms TreeView, with only the members that exnWBS calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

    /// <summary>
    /// Carries only the newly focused node, while the DevExpress arguments also give the node that
    /// lost focus.
    /// </summary>
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class GetSelectImageEventArgs : EventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node) { Node = node; NodeImageIndex = -1; }
        public TreeListNode Node { get; }
        public int NodeImageIndex { get; set; }
    }

    /// <summary>
    /// MultiSelect here turns on the TreeView check boxes, whereas in DevExpress it lets several
    /// rows be selected with Ctrl and Shift and check boxes are a separate view option;
    /// InvertSelection and UseIndicatorForSelection are only stored.
    /// </summary>
    public class TreeListOptionsSelection
    {
        private readonly TreeList m_Owner;
        internal TreeListOptionsSelection(TreeList owner) { m_Owner = owner; }
        /// <summary>With MultiSelect the user ticks the nodes to select.</summary>
        public bool MultiSelect { get { return m_Owner.CheckBoxes; } set { m_Owner.CheckBoxes = value; } }
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }
    }
    /// <summary>
    /// Editable and ShowExpandCollapseItems are only stored and change nothing here; in DevExpress
    /// they govern in-place cell editing and the context menu's expand and collapse items.
    /// </summary>
    public class TreeListOptionsBehavior { public bool Editable { get; set; } = true; }
    public class TreeListOptionsMenu { public bool ShowExpandCollapseItems { get; set; } = true; }
    public class TreeListOptionsLayout { public string LayoutVersion { get; set; } = ""; }

    /// <summary>The ticked nodes with MultiSelect, otherwise the focused node.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList m_Owner;
        internal TreeListMultiSelection(TreeList owner) { m_Owner = owner; }
        public void Clear()
        {
            foreach (TreeListNode node in TreeList.AllNodes(m_Owner.Nodes)) node.Checked = false;
        }
        public IEnumerator<TreeListNode> GetEnumerator()
        {
            IEnumerable<TreeListNode> nodes = m_Owner.OptionsSelection.MultiSelect
                ? TreeList.AllNodes(m_Owner.Nodes).Where(n => n.Checked)
                : new[] { m_Owner.FocusedNode }.Where(n => n != null);
            return nodes.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class TreeList : TreeView, ISupportInitialize
    {
        private object m_DataSource;
        private int m_UpdateCount;
        private bool m_MoveFirst;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            OptionsSelection = new TreeListOptionsSelection(this);
            Selection = new TreeListMultiSelection(this);
            HideSelection = false;
        }

        public event GetSelectImageEventHandler GetSelectImage;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListColumnCollection Columns { get; }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public object RootValue { get; set; }
        public TreeListOptionsSelection OptionsSelection { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListMultiSelection Selection { get; }
        public object SelectImageList { get { return ImageList; } set { ImageList = value as ImageList; } }

        /// <summary>A DataView: one node per row; a row whose parent value is RootValue, or has no
        /// row of that key, is a root.</summary>
        public object DataSource
        {
            get { return m_DataSource; }
            // Nodes are built only when the source is set, so rows later added to the bound table
            // do not show until it is set again, whereas DevExpress updates a bound tree when its
            // source changes.
            set { m_DataSource = value; Bind(); }
        }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public void MoveFirst() { FocusedNode = Nodes.Count > 0 ? (TreeListNode)Nodes[0] : null; }
        public TreeListNode FindNodeByKeyID(object keyID)
        {
            return AllNodes(Nodes).FirstOrDefault(n => Equals(n[KeyFieldName], keyID));
        }
        public void ClearNodes() { Nodes.Clear(); }
        /// <summary>Binding is done as soon as DataSource is set, so there is nothing left to do.</summary>
        public void ForceInitialize() { }
        public new void BeginUpdate() { m_UpdateCount++; base.BeginUpdate(); }
        public new void EndUpdate()
        {
            if (--m_UpdateCount == 0) LayoutChanged();
            base.EndUpdate();
        }
        public void BeginInit() { }
        public void EndInit() { }

        internal static IEnumerable<TreeListNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;
                foreach (TreeListNode child in AllNodes(node.Nodes)) yield return child;
            }
        }

        /// <summary>The data, or a column's visibility, place or sort order changed; after new data
        /// the first node is focused.</summary>
        internal void LayoutChanged()
        {
            if (m_UpdateCount > 0) return;
            Arrange();
            if (m_MoveFirst) MoveFirst();
            m_MoveFirst = false;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(e.Node as TreeListNode));
        }

        private void Bind()
        {
            Nodes.Clear();
            // Only a DataView yields nodes; any other source, a DataTable included, leaves the
            // tree empty, while DevExpress also binds a DataTable or a list.
            DataView view = m_DataSource as DataView;
            if (view == null) return;
            List<TreeListNode> nodes = view.Cast<DataRowView>().Select(r => new TreeListNode(r.Row)).ToList();
            Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
            foreach (TreeListNode node in nodes) byKey[node[KeyFieldName]] = node;
            foreach (TreeListNode node in nodes)
            {
                object parent = node[ParentFieldName];
                TreeListNode parentNode;
                if (!Equals(parent, RootValue) && byKey.TryGetValue(parent, out parentNode)) parentNode.Nodes.Add(node);
                else Nodes.Add(node);
            }
            m_MoveFirst = true;
            LayoutChanged();
        }

        /// <summary>Orders the nodes by the sorted columns and gives each its text and image.</summary>
        private void Arrange()
        {
            TreeListColumn[] sorted = Columns.Where(c => c.SortOrder != SortOrder.None).ToArray();
            TreeListColumn[] shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToArray();
            Comparer<TreeListNode> comparer = Comparer<TreeListNode>.Create((a, b) => Compare(sorted, a, b));
            void ArrangeLevel(TreeNodeCollection nodes)
            {
                List<TreeListNode> current = nodes.Cast<TreeListNode>().ToList();
                List<TreeListNode> ordered = current.OrderBy(n => n, comparer).ToList();
                if (!ordered.SequenceEqual(current))
                {
                    TreeListNode focused = FocusedNode;
                    List<TreeListNode> expanded = ordered.Where(n => n.IsExpanded).ToList();
                    nodes.Clear();
                    nodes.AddRange(ordered.ToArray());
                    expanded.ForEach(n => n.Expand());
                    if (focused != null) FocusedNode = focused;
                }
                foreach (TreeListNode node in ordered)
                {
                    // DevExpress draws each visible column in a cell of its own; here their values
                    // are joined, three spaces apart, into the node's single line of text.
                    node.Text = string.Join("   ", shown.Select(c => Convert.ToString(node.GetValue(c))));
                    if (ImageList != null)
                    {
                        GetSelectImageEventArgs args = new GetSelectImageEventArgs(node);
                        GetSelectImage?.Invoke(this, args);
                        node.ImageIndex = node.SelectedImageIndex = args.NodeImageIndex;
                    }
                    ArrangeLevel(node.Nodes);
                }
            }
            ArrangeLevel(Nodes);
        }

        private static int Compare(TreeListColumn[] columns, TreeListNode a, TreeListNode b)
        {
            foreach (TreeListColumn column in columns)
            {
                object x = a.GetValue(column), y = b.GetValue(column);
                bool xNull = x == null || x is DBNull, yNull = y == null || y is DBNull;
                int result = xNull || yNull ? yNull.CompareTo(xNull) : Comparer.Default.Compare(x, y);
                if (result != 0) return column.SortOrder == SortOrder.Descending ? -result : result;
            }
            return 0;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        private readonly DataRow m_Row;
        public TreeListNode(DataRow row) { m_Row = row; }
        public object GetValue(TreeListColumn column) { return m_Row[column.FieldName]; }
        public object GetValue(string fieldName) { return m_Row[fieldName]; }
        public object this[string fieldName] { get { return m_Row[fieldName]; } }
        public TreeListNode ParentNode { get { return Parent as TreeListNode; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowSort { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList m_Owner;
        internal TreeListColumnCollection(TreeList owner) { m_Owner = owner; }
        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn column in columns) Add(column); }
        protected override void InsertItem(int index, TreeListColumn item)
        {
            item.TreeList = m_Owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>A column is visible while its VisibleIndex is not negative.</summary>
    public class TreeListColumn
    {
        private int m_VisibleIndex = -1;
        private SortOrder m_SortOrder = SortOrder.None;
        internal TreeList TreeList;

        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// MinWidth and Width are only stored, since the TreeView draws no columns, while
        /// DevExpress sizes each column by them.
        /// </summary>
        public int MinWidth { get; set; }
        public int Width { get; set; } = 75;
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public bool Visible
        {
            get { return m_VisibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                VisibleIndex = value ? (TreeList == null ? 0 : TreeList.Columns.Max(c => c.VisibleIndex) + 1) : -1;
            }
        }
        public int VisibleIndex
        {
            get { return m_VisibleIndex; }
            set { m_VisibleIndex = Math.Max(value, -1); TreeList?.LayoutChanged(); }
        }
        public SortOrder SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; TreeList?.LayoutChanged(); }
        }
    }
}
