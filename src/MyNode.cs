using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using KFS.FileSystems;

namespace MSRecover
{
    /// <summary>
    /// A row of the result tree. Form1's node controls bind to these properties by name; folder
    /// rows have blank texts and no FNode.
    /// </summary>
    public class MyNode : Node
    {
        public MyNode(string text, bool bChecked, string size, string time, string health, Color backColor, Image image, INodeMetadata node) : base(text)
        {
            CheckState = bChecked ? CheckState.Checked : CheckState.Unchecked;
            FSize = size;
            FTime = time;
            FHealth = health;
            BackColor = backColor;
            FImage = image;
            FNode = node;
        }

        public string FSize { get; set; }
        public string FTime { get; set; }
        public string FHealth { get; set; }
        public Color BackColor { get; set; }
        public Image FImage { get; set; }
        public INodeMetadata FNode { get; set; }
    }
}
