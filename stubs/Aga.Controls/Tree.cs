// Stand-in for the Aga.Controls tree library (TreeViewAdv), which no package registry serves:
// only the members MSRecover uses. It draws a column header and one row per visible node, with
// +/- glyphs that expand and collapse, the node controls in their columns, and a scroll bar.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    public class Node
    {
        private Collection<Node> m_nodes = new Collection<Node>();

        public Node()
        {
        }

        public Node(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public CheckState CheckState { get; set; }
        /// <summary>
        /// Adding or removing nodes raises no event in this stub. The rows and scroll bar catch up
        /// only at the view's next repaint or refresh (EndUpdate, setting Model, a click, a
        /// resize). In Aga.Controls the model's events update the view at once.
        /// </summary>
        public Collection<Node> Nodes { get { return m_nodes; } }
    }

    public class TreeModel
    {
        private Node m_root = new Node();

        public Node Root { get { return m_root; } }
        public Collection<Node> Nodes { get { return m_root.Nodes; } }
    }

    public class TreeColumn
    {
        public TreeColumn(string header, int width)
        {
            Header = header;
            Width = width;
        }

        public string Header { get; set; }
        public int Width { get; set; }
    }

    /// <summary>
    /// A visible row: Tag is the model node it shows.
    /// </summary>
    public class TreeNodeAdv
    {
        internal TreeNodeAdv(Node node, int level)
        {
            Tag = node;
            Level = level;
        }

        public object Tag { get; private set; }
        internal int Level { get; private set; }
    }

    public class TreePath
    {
        public TreePath(object lastNode)
        {
            LastNode = lastNode;
        }

        public object LastNode { get; private set; }
    }

    public class TreePathEventArgs : EventArgs
    {
        public TreePathEventArgs(TreePath path)
        {
            Path = path;
        }

        public TreePath Path { get; private set; }
    }

    public class TreeViewAdv : Control
    {
        private const int RowHeight = 18;
        private const int Indent = 16;
        private Collection<NodeControl> m_nodeControls = new Collection<NodeControl>();
        private Collection<TreeColumn> m_columns = new Collection<TreeColumn>();
        private HashSet<Node> m_expanded = new HashSet<Node>();
        private VScrollBar m_scroll = new VScrollBar();
        private TreeModel m_model;
        private int m_updateCount;

        public TreeViewAdv()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            m_scroll.Dock = DockStyle.Right;
            m_scroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(m_scroll);
        }

        public TreeModel Model
        {
            get { return m_model; }
            set { m_model = value; UpdateRows(); }
        }

        public Collection<NodeControl> NodeControls { get { return m_nodeControls; } }
        public Collection<TreeColumn> Columns { get { return m_columns; } }
        /// <summary>
        /// DefaultToolTipProvider, DragDropMarkColor and SelectedNode are only stored in this stub:
        /// it shows no tool tips or drop marks, and a click never selects a row, unlike
        /// Aga.Controls.
        /// </summary>
        public object DefaultToolTipProvider { get; set; }
        public Color DragDropMarkColor { get; set; }
        public Color LineColor { get; set; }
        public TreeNodeAdv SelectedNode { get; set; }
        public bool UseColumns { get; set; }

        private int HeaderHeight { get { return UseColumns ? RowHeight + 2 : 0; } }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        /// <summary>
        /// Shows the changes made to the model since BeginUpdate.
        /// </summary>
        public void EndUpdate()
        {
            m_updateCount--;
            if (m_updateCount == 0)
            {
                UpdateRows();
            }
        }

        private void UpdateRows()
        {
            int visible = Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight);
            int count = GetRows().Count;
            m_scroll.Maximum = Math.Max(0, count - 1);
            m_scroll.LargeChange = visible;
            m_scroll.Value = Math.Max(0, Math.Min(m_scroll.Value, count - visible));
            m_scroll.Visible = count > visible;
            Invalidate();
        }

        private List<TreeNodeAdv> GetRows()
        {
            List<TreeNodeAdv> rows = new List<TreeNodeAdv>();
            if (m_model != null)
            {
                AddRows(m_model.Root, 0, rows);
            }
            return rows;
        }

        private void AddRows(Node parent, int level, List<TreeNodeAdv> rows)
        {
            foreach (Node node in parent.Nodes)
            {
                rows.Add(new TreeNodeAdv(node, level));
                if (m_expanded.Contains(node))
                {
                    AddRows(node, level + 1, rows);
                }
            }
        }

        /// <summary>
        /// A node control's place in a row: the controls of a column follow each other in the
        /// order they were added, after the indent and glyph in the first column, and a control
        /// of no fixed width takes the rest of its column.
        /// </summary>
        private Rectangle GetBounds(NodeControl control, TreeNodeAdv row, int y)
        {
            int left = 0;
            foreach (TreeColumn column in m_columns)
            {
                if (column == control.ParentColumn)
                {
                    break;
                }
                left += column.Width;
            }
            int right = left + control.ParentColumn.Width;
            if (control.ParentColumn == m_columns[0])
            {
                left += (row.Level + 1) * Indent;
            }
            foreach (NodeControl other in m_nodeControls)
            {
                if (other == control)
                {
                    break;
                }
                if (other.ParentColumn == control.ParentColumn)
                {
                    left += other.LeftMargin + other.Width;
                }
            }
            left += control.LeftMargin;
            int width = control.Width > 0 ? control.Width : right - left;
            return new Rectangle(left, y, Math.Max(0, width), RowHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Pen line = new Pen(LineColor))
            {
                int x = 0;
                if (UseColumns)
                {
                    foreach (TreeColumn column in m_columns)
                    {
                        Rectangle header = new Rectangle(x, 0, column.Width - 1, HeaderHeight - 1);
                        g.FillRectangle(SystemBrushes.Control, header);
                        g.DrawRectangle(line, header);
                        TextRenderer.DrawText(g, column.Header, Font, header, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        x += column.Width;
                    }
                }
                List<TreeNodeAdv> rows = GetRows();
                for (int i = m_scroll.Value; i < rows.Count; i++)
                {
                    int y = HeaderHeight + (i - m_scroll.Value) * RowHeight;
                    if (y > ClientSize.Height)
                    {
                        break;
                    }
                    TreeNodeAdv row = rows[i];
                    Node node = (Node)row.Tag;
                    foreach (NodeControl control in m_nodeControls)
                    {
                        control.Draw(row, g, GetBounds(control, row, y), Font);
                    }
                    if (node.Nodes.Count > 0)
                    {
                        Rectangle glyph = new Rectangle(row.Level * Indent + 3, y + 4, 8, 8);
                        g.FillRectangle(SystemBrushes.Window, glyph);
                        g.DrawRectangle(line, glyph);
                        g.DrawLine(Pens.Black, glyph.Left + 2, glyph.Top + 4, glyph.Right - 2, glyph.Top + 4);
                        if (!m_expanded.Contains(node))
                        {
                            g.DrawLine(Pens.Black, glyph.Left + 4, glyph.Top + 2, glyph.Left + 4, glyph.Bottom - 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A click on a glyph expands or collapses its node; one on an editable check box flips it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            List<TreeNodeAdv> rows = GetRows();
            int index = (e.Y - HeaderHeight) / RowHeight + m_scroll.Value;
            if (e.Y < HeaderHeight || index >= rows.Count)
            {
                return;
            }
            TreeNodeAdv row = rows[index];
            Node node = (Node)row.Tag;
            int y = HeaderHeight + (index - m_scroll.Value) * RowHeight;
            if (e.X >= row.Level * Indent && e.X < (row.Level + 1) * Indent && node.Nodes.Count > 0)
            {
                if (!m_expanded.Remove(node))
                {
                    m_expanded.Add(node);
                }
            }
            foreach (NodeControl control in m_nodeControls)
            {
                NodeCheckBox checkBox = control as NodeCheckBox;
                if (checkBox != null && checkBox.EditEnabled && GetBounds(control, row, y).Contains(e.Location))
                {
                    checkBox.Flip(row);
                }
            }
            UpdateRows();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int top = m_scroll.Maximum - m_scroll.LargeChange + 1;
            m_scroll.Value = Math.Max(0, Math.Min(top, m_scroll.Value - e.Delta / 40));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateRows();
        }
    }
}
