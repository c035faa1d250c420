// Stand-in for the Aga.Controls tree library: the node controls that draw a node's check box,
// image and texts, each bound by DataPropertyName to a property of the model node.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    public abstract class NodeControl
    {
        public string DataPropertyName { get; set; }
        public TreeColumn ParentColumn { get; set; }
        public int LeftMargin { get; set; }
        public bool EditEnabled { get; set; }
        public bool IncrementalSearchEnabled { get; set; }

        /// <summary>
        /// The width the control takes in a row; 0 takes the rest of its column.
        /// </summary>
        internal abstract int Width { get; }

        internal abstract void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font);

        protected object GetValue(TreeNodeAdv node)
        {
            return node.Tag.GetType().GetProperty(DataPropertyName).GetValue(node.Tag, null);
        }

        protected void SetValue(TreeNodeAdv node, object value)
        {
            node.Tag.GetType().GetProperty(DataPropertyName).SetValue(node.Tag, value, null);
        }
    }

    public class NodeCheckBox : NodeControl
    {
        public bool ThreeState { get; set; }
        /// <summary>
        /// ThreeState is never read in this stub: Flip only alternates Checked and Unchecked, and
        /// Draw shows Indeterminate as unchecked. In Aga.Controls a three-state check box also
        /// cycles through Indeterminate.
        /// </summary>
        public event EventHandler<TreePathEventArgs> CheckStateChanged;

        internal override int Width { get { return 13; } }

        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font)
        {
            bool bChecked = (CheckState)GetValue(node) == CheckState.Checked;
            ControlPaint.DrawCheckBox(g, bounds.X, bounds.Y + 2, Width, Width, bChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }

        internal void Flip(TreeNodeAdv node)
        {
            SetValue(node, (CheckState)GetValue(node) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            if (CheckStateChanged != null)
            {
                CheckStateChanged(this, new TreePathEventArgs(new TreePath(node.Tag)));
            }
        }
    }

    public class NodeStateIcon : NodeControl
    {
        internal override int Width { get { return 16; } }

        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font)
        {
            Image image = GetValue(node) as Image;
            if (image != null)
            {
                g.DrawImage(image, bounds.X, bounds.Y + 1, Width, Width);
            }
        }
    }

    /// <summary>
    /// In this stub EditEnabled and UseCompatibleTextRendering do nothing and text is always drawn
    /// in black; in Aga.Controls an editable text box can be edited in place.
    /// </summary>
    public class NodeTextBox : NodeControl
    {
        public StringTrimming Trimming { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public event EventHandler<DrawEventArgs> DrawText;

        internal override int Width { get { return 0; } }

        /// <summary>
        /// DrawText comes first, so that its handler can set the font and background.
        /// </summary>
        internal override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font)
        {
            DrawEventArgs args = new DrawEventArgs(node, font);
            if (DrawText != null)
            {
                DrawText(this, args);
            }
            if (args.BackgroundBrush != null)
            {
                g.FillRectangle(args.BackgroundBrush, bounds);
            }
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.Trimming = Trimming;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(Convert.ToString(GetValue(node)), args.Font, Brushes.Black, bounds, format);
            }
        }
    }

    public class DrawEventArgs : EventArgs
    {
        public DrawEventArgs(TreeNodeAdv node, Font font)
        {
            Node = node;
            Font = font;
        }

        public TreeNodeAdv Node { get; private set; }
        public Font Font { get; set; }
        public Brush BackgroundBrush { get; set; }
    }
}
