/*
 * Runs a window for recovering deleted files. It lists logical volumes and starts a background
 * scan on the one the user picks. While the scan runs, a timer polls the scanner and merges each
 * reported file that passes the folder and extension filters into a checkable tree. Background
 * progress and finish events reach the UI through BeginInvoke. Checked files go to a saving queue,
 * which writes them to a chosen folder or to a new temp folder for in-place recovery. License
 * state is read from registry values that are copied to and from a COM object's hidden store, and
 * it sets static flags and a status label.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using KFS.Disks;
using KFS.FileSystems;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Reflection;
using Microsoft.Win32;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;


namespace MSRecover
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by UpdateLicenseInfo: true while the trial window counted from the stored local
        /// stamp is still open.
        /// </summary>
        public static bool g_bLicenseLocal = false;
        /// <summary>
        /// True when both a name and a password are stored; nothing else is checked.
        /// </summary>
        public static bool IsLicenseIsValid = false;
        /// <summary>
        /// True only when there is no stored name/password pair and the trial window has closed. At
        /// startup this opens the license dialog.
        /// </summary>
        public static bool IsExpired = false;

        /// <summary>
        /// License values as read by GetLicInfo. IsLocal starts true here, but GetLicInfo resets it
        /// to false and sets it again only when the trial window is open.
        /// </summary>
        public class LicSettings
        {
            public string name;
            public string pass;
            public string date;
            public bool IsLocal;

            public LicSettings()
            {
                IsLocal = true;
            }
        }

        private List<Disk> m_disks;
        private Scanner m_scanner;
        private FileSavingQueue m_restore;
        private TreeModel _model;
        private NodeStateIcon _nodeStateIcon;
        private NodeTextBox _nodeTextBox;
        private NodeCheckBox _nodeCheckBox;
        private NodeTextBox _nodeSize;
        private NodeTextBox _nodeTime;
        private NodeTextBox _nodeHealth;
        public List<string> m_filterFolders;
        public List<string> m_filterExtensions;

        /// <summary>
        /// Display text for each recovery status, used for the Health Status column. Every status
        /// the scanner reports must have an entry here and in _recoveryColors, because
        /// timerUpdate_Tick looks both up with the indexer.
        /// </summary>
        private System.Collections.Generic.Dictionary<KFS.FileSystems.FileRecoveryStatus, String> _recoveryDescriptions = new System.Collections.Generic.Dictionary<FileRecoveryStatus, String>() {
			{ KFS.FileSystems.FileRecoveryStatus.Unknown, "Unknown" },
            { KFS.FileSystems.FileRecoveryStatus.ExcellentChance, "Excellent" },
            { KFS.FileSystems.FileRecoveryStatus.GoodChance, "Good (no data loss detected)" },
			{ KFS.FileSystems.FileRecoveryStatus.Calculating, "Calculating..." },
			{ KFS.FileSystems.FileRecoveryStatus.BadChanceOverwritePart, "Bad (data partially overwritten)" },
			{ KFS.FileSystems.FileRecoveryStatus.BadChanceOverwriteFull, "Bad (data completely overwritten)" },
		};
		
		/// <summary>
		/// Row background for each status: light green for the excellent and good chances, light
		/// red for fully overwritten data, and light amber for unknown, calculating and partial
		/// overwrite.
		/// </summary>
		private System.Collections.Generic.Dictionary<KFS.FileSystems.FileRecoveryStatus, System.Drawing.Color> _recoveryColors = new System.Collections.Generic.Dictionary<FileRecoveryStatus, System.Drawing.Color>() {
			{ KFS.FileSystems.FileRecoveryStatus.Unknown, System.Drawing.Color.FromArgb(0xff, 0xde, 0xa8) },
            { KFS.FileSystems.FileRecoveryStatus.ExcellentChance, System.Drawing.Color.FromArgb(0xbe, 0xff, 0xb4) },
            { KFS.FileSystems.FileRecoveryStatus.GoodChance, System.Drawing.Color.FromArgb(0xbe, 0xff, 0xb4) },
			{ KFS.FileSystems.FileRecoveryStatus.Calculating, System.Drawing.Color.FromArgb(0xff, 0xde, 0xa8) },
			{ KFS.FileSystems.FileRecoveryStatus.BadChanceOverwritePart, System.Drawing.Color.FromArgb(0xff, 0xde, 0xa8) },
			{ KFS.FileSystems.FileRecoveryStatus.BadChanceOverwriteFull, System.Drawing.Color.FromArgb(0xff, 0x82, 0x82) },
		};

		public Form1()
		{
			InitializeComponent();
            try
            {
                // The COM server is optional. If the ProgID is not registered, oType stays null,
                // and the later getValue/setValue calls fail inside their own catch blocks, so
                // they read empty and write nothing.
                oType = Type.GetTypeFromProgID("WelsaRex.Srv");
                if (oType != null)
                {
                    objWelsaRexSrv = Activator.CreateInstance(oType);
                }
            }
            catch (Exception ex)
            {
            }

            // Fallback icon for file rows whose extension gives no usable image. It is loaded from
            // an embedded resource in this assembly.
            Stream stmFileIcon = Assembly.GetExecutingAssembly().GetManifestResourceStream("MSRecover.fileicon.png");
            DefFileIcon = new Bitmap(stmFileIcon);

			// Restore stays disabled until a scan finishes, since there is nothing to select
			// before that.
			buttonRestore.Enabled = false;

			_extensionMap = new Dictionary<string, ExtensionInfo>();
			_imageList = new ImageList();
			treeViewAdv1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);

            // The same font object is reapplied to every MyNode row in _nodeTextBox_DrawText, so
            // all text columns draw alike.
            _childFont = treeViewAdv1.Font;
			_nodeStateIcon = new NodeStateIcon();
            _nodeCheckBox = new NodeCheckBox();
			_nodeTextBox = new NodeTextBox();
			_nodeSize = new NodeTextBox();
			_nodeTime = new NodeTextBox();
			_nodeHealth = new NodeTextBox();

            // Each node control is bound by DataPropertyName. TreeViewAdv reads the property with
            // that name from each MyNode, here CheckState, FImage, Text, FSize, FTime and FHealth.
            _nodeCheckBox.DataPropertyName = "CheckState";
            _nodeCheckBox.EditEnabled = true;
            _nodeCheckBox.LeftMargin = 0;
            _nodeCheckBox.ThreeState = false;
            // Checking or unchecking a row pushes the new state down through its whole subtree.
            _nodeCheckBox.CheckStateChanged += _checkStateChanged;

            _nodeStateIcon.LeftMargin = 5;
            _nodeStateIcon.DataPropertyName = "FImage";

			_nodeTextBox.DataPropertyName = "Text";
			_nodeTextBox.EditEnabled = false;
            _nodeTextBox.IncrementalSearchEnabled = true;
			_nodeTextBox.LeftMargin = 1;
			_nodeTextBox.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			_nodeTextBox.UseCompatibleTextRendering = true;
			// One handler serves all four text controls, so every column gets the row's font and
			// status color.
			_nodeTextBox.DrawText += _nodeTextBox_DrawText;

			_nodeSize.DataPropertyName = "FSize";
			_nodeSize.EditEnabled = false;
            _nodeSize.IncrementalSearchEnabled = true;
			_nodeSize.LeftMargin = 1;
			_nodeSize.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			_nodeSize.UseCompatibleTextRendering = true;
            _nodeSize.DrawText += _nodeTextBox_DrawText;

			_nodeTime.DataPropertyName = "FTime";
			_nodeTime.EditEnabled = false;
            _nodeTime.IncrementalSearchEnabled = true;
			_nodeTime.LeftMargin = 1;
			_nodeTime.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			_nodeTime.UseCompatibleTextRendering = true;
            _nodeTime.DrawText += _nodeTextBox_DrawText;

			_nodeHealth.DataPropertyName = "FHealth";
			_nodeHealth.EditEnabled = false;
            _nodeHealth.IncrementalSearchEnabled = true;
			_nodeHealth.LeftMargin = 1;
			_nodeHealth.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			_nodeHealth.UseCompatibleTextRendering = true;
            _nodeHealth.DrawText += _nodeTextBox_DrawText;
			
			// The order of these adds sets the drawing order within a column: checkbox, then icon,
			// then name all share column 0.
			treeViewAdv1.NodeControls.Add(_nodeCheckBox);
			treeViewAdv1.NodeControls.Add(_nodeStateIcon);
			treeViewAdv1.NodeControls.Add(_nodeTextBox);
			treeViewAdv1.NodeControls.Add(_nodeSize);
			treeViewAdv1.NodeControls.Add(_nodeTime);
			treeViewAdv1.NodeControls.Add(_nodeHealth);
			
			treeViewAdv1.Columns.Add(new Aga.Controls.Tree.TreeColumn("File Name", 290));
			treeViewAdv1.Columns.Add(new Aga.Controls.Tree.TreeColumn("Size", 70));
			treeViewAdv1.Columns.Add(new Aga.Controls.Tree.TreeColumn("Time", 140));
			treeViewAdv1.Columns.Add(new Aga.Controls.Tree.TreeColumn("Health Status", 200));
			
			// Controls are tied to columns by index, which matches the order in which the columns
			// were added just above.
			_nodeStateIcon.ParentColumn = treeViewAdv1.Columns[0];
			_nodeTextBox.ParentColumn = treeViewAdv1.Columns[0];
            _nodeCheckBox.ParentColumn = treeViewAdv1.Columns[0];
			_nodeSize.ParentColumn = treeViewAdv1.Columns[1];
			_nodeTime.ParentColumn = treeViewAdv1.Columns[2];
			_nodeHealth.ParentColumn = treeViewAdv1.Columns[3];

			_model = new TreeModel();
			treeViewAdv1.Model = _model;
        }
		
		/// <summary>
		/// Reads a named value from the COM object's hidden store. Any failure, including a missing
		/// COM type, leaves the empty string. A non-string result becomes null through the as-cast.
		/// </summary>
		public string getValue(string name)
		{
            string val = "";
            try
            {
                object value = oType.InvokeMember("GetHiddenValue", BindingFlags.InvokeMethod, null, objWelsaRexSrv, new object[] { "pcfr.lic", name });
                if (value != null)
                {
                    val = value as string;
                }
            }
            catch (Exception ex)
            {
            }
            return val;
		}
		
		public void setValue(string name, string value)
		{
            try
            {
                // Writes a named value to the COM object's hidden store. Errors are ignored, so a
                // write can silently do nothing.
                oType.InvokeMember("SetHiddenValue", BindingFlags.InvokeMethod, null, objWelsaRexSrv, new object[] { "pcfr.lic", name, value });
            }
            catch (Exception ex)
            {
            }
		}
		
        /// <summary>
        /// Caches one ExtensionInfo per extension string, so icon lookup for an extension is
        /// created once per form rather than once per file.
        /// </summary>
        Dictionary<string, ExtensionInfo> _extensionMap;
		private ImageList _imageList;
		private Image DefFileIcon = null;
        public Type oType;
        public Object objWelsaRexSrv;

		private Font _childFont;
		/// <summary>
		/// A single brush is recolored for each drawn cell instead of creating a new brush for
		/// every row.
		/// </summary>
		private SolidBrush m_rowBrush = new SolidBrush(Color.White);

		private class ListItemTag
        {
            public INodeMetadata node;
			public string Path;
            public FileRecoveryStatus ChanceOfRecovery;
        }

		
		/// <summary>
		/// Restore counters. The total is fixed when a restore starts, and the done count rises
		/// once per per-file progress event, which feeds the status text and the final message.
		/// </summary>
		private int nRestoreTotal = 0;
        private int nRestoreDone = 0;

        /// <summary>
        /// Signature used to marshal a restore progress event onto the UI thread with its
        /// EventArgs.
        /// </summary>
        public delegate void MyDelegate(EventArgs ea);

        private void Form1_Load(object sender, EventArgs e)
        {
            // Fills the drive list in the same order as m_disks, so a list index maps directly to
            // a Disk.
            m_disks = DiskLoader.LoadLogicalVolumes();
            foreach (Disk d in m_disks)
            {
                listDisks.Items.Add(d.ToString());
            }
            if (listDisks.Items.Count > 0)
            {
                listDisks.SelectedIndex = 0;
            }
            // The true flag allows the license dialog to open at startup if the trial has expired.
            UpdateLicenseInfo(true);
        }

        /// <summary>
        /// Returns the physical address of the first interface that is up, as its hex string. It
        /// returns an empty string if no interface is up or enumeration throws.
        /// </summary>
        static public string GetMac()
        {
            string mac = "";
            try
            {
                NetworkInterface[] netwInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in netwInterfaces)
                {
                    if (ni.OperationalStatus == OperationalStatus.Up)
                    {
                        mac = ni.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return mac;
        }

        /// <summary>
        /// Stores the name, password and date under the machine-wide registry key and copies them
        /// into the hidden store of the main form's COM object. The form is found as the first open
        /// form. The local stamp is written only when one is given.
        /// </summary>
        static public void SetLicInfo(string name, string pass, string date, string wzLocal, bool bIsGlobal)
        {
            string keyGlobal = "HKEY_LOCAL_MACHINE\\Software\\MSRCMHome\\Global";

            Registry.SetValue(keyGlobal, "Name", name, RegistryValueKind.String);
            Registry.SetValue(keyGlobal, "Pass", pass, RegistryValueKind.String);
            Registry.SetValue(keyGlobal, "Date", date, RegistryValueKind.String);

            Form1 instMain = Application.OpenForms[0] as Form1;
            instMain.setValue("Name", name);
            instMain.setValue("Pass", pass);
            instMain.setValue("Date", date);

            if (!String.IsNullOrEmpty(wzLocal))
            {
                Registry.SetValue(keyGlobal, "Local", wzLocal, RegistryValueKind.String);
                instMain.setValue("Local", wzLocal);
            }
        }

        /// <summary>
        /// Reads license data from the registry. If the key is missing, it first copies any
        /// non-empty values back from the COM store. On the first run with no Local value, it
        /// writes the current Unix time as the trial start. IsLocal is true while now is under
        /// start plus 30 days (2,592,000 seconds). For example, a start of 1,000,000 stays local
        /// until 3,592,000. A stored Date then replaces lic.date.
        /// </summary>
        static public LicSettings GetLicInfo(bool bIsGlobal)
        {
            string keyGlobal = "HKEY_LOCAL_MACHINE\\Software\\MSRCMHome\\Global";

            RegistryKey pkg = Registry.LocalMachine.OpenSubKey("Software\\MSRCMHome\\Global");
            if (pkg == null)
            {
                Form1 instMain = Application.OpenForms[0] as Form1;
                string name = instMain.getValue("Name");
                if (!String.IsNullOrEmpty(name))
                {
                    Registry.SetValue(keyGlobal, "Name", name, RegistryValueKind.String);
                }
                name = instMain.getValue("Pass");
                if (!String.IsNullOrEmpty(name))
                {
                    Registry.SetValue(keyGlobal, "Pass", name, RegistryValueKind.String);
                }
                name = instMain.getValue("Date");
                if (!String.IsNullOrEmpty(name))
                {
                    Registry.SetValue(keyGlobal, "Date", name, RegistryValueKind.String);
                }
                name = instMain.getValue("Local");
                if (!String.IsNullOrEmpty(name))
                {
                    Registry.SetValue(keyGlobal, "Local", name, RegistryValueKind.String);
                }
            }

            LicSettings lic = new LicSettings();
            lic.IsLocal = false;

            lic.name = Registry.GetValue(keyGlobal, "Name", "") as string;
            lic.pass = Registry.GetValue(keyGlobal, "Pass", "") as string;
            
            // Current Unix time in whole seconds, compared against the stored stamp.
            int secondsSinceEpoch = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            string wzLocal = Registry.GetValue(keyGlobal, "Local", "") as string;
            int tTimeLocal;

            if (!String.IsNullOrEmpty(wzLocal))
            {
                tTimeLocal = System.Convert.ToInt32(wzLocal);
                lic.date = wzLocal;

                // A stamp of zero or below never counts as an open trial.
                if (tTimeLocal > 0 && secondsSinceEpoch < tTimeLocal + (30 * 24 * 60 * 60))
                {
                    lic.IsLocal = true;
                }
            }
            else
            {
                lic.date = secondsSinceEpoch.ToString();
                Registry.SetValue(keyGlobal, "Local", lic.date, RegistryValueKind.String);
                lic.IsLocal = true;
            }

            // The Date value takes priority over the local stamp in lic.date, so the trial label
            // counts days from it whenever one is stored.
            string dateGlobal = Registry.GetValue(keyGlobal, "Date", "") as string;
            if (!String.IsNullOrEmpty(dateGlobal))
            {
                lic.date = dateGlobal;
            }
            return lic;
        }

        /// <summary>
        /// Turns GetLicInfo's result into the static flags and the status label. A stored name and
        /// password win. Otherwise an open trial shows days left, and otherwise the trial is shown
        /// as expired.
        /// </summary>
        public void UpdateLicenseInfo(bool bStart)
        {
            LicSettings lic = GetLicInfo(true);
            g_bLicenseLocal = lic.IsLocal;
            IsLicenseIsValid = !String.IsNullOrEmpty(lic.name) && !String.IsNullOrEmpty(lic.pass);
            IsExpired = !IsLicenseIsValid && !g_bLicenseLocal;
            if (IsLicenseIsValid)
            {
                labelLicenseStatus.Text = "Registered to " + lic.name;
            }
            else if (g_bLicenseLocal)
            {
                // Unregistered, lic.date is the trial's start in seconds since 1970.
                int secondsUsed = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds - System.Convert.ToInt32(lic.date);
                // Integer division drops partial days. For example, 200,000 seconds used is 2
                // whole days, so the label shows 28 days left until a third full day has passed.
                labelLicenseStatus.Text = String.Format("Trial version: {0} days left", 30 - secondsUsed / (24 * 60 * 60));
            }
            else
            {
                labelLicenseStatus.Text = "Trial expired: click to register";
            }
            // The dialog opens by itself only on the startup call, and only when there is no
            // registration and no open trial.
            if (bStart && IsExpired)
            {
                LicensePage dlg = new LicensePage();
                dlg.ShowDialog();
            }
        }

        private void buttonScan_Click(object sender, EventArgs e)
        {
			// Scan button
            if (listDisks.SelectedIndex == -1)
            {
                return;
            }
            // Both buttons stay disabled until state_ScanFinished runs on the UI thread and turns
            // them back on.
            buttonScan.Enabled = false;
            buttonRestore.Enabled = false;
            Disk disk = m_disks[listDisks.SelectedIndex];
            // Filters are read once per scan. Edits made in the filter dialogs during a scan apply
            // only to the next scan.
            m_filterFolders = SubFolders.loadSubFolders();
            m_filterExtensions = SubExts.loadSubExts();

            // Processing
            treeViewAdv1.BeginUpdate();
            // Clearing between BeginUpdate and EndUpdate avoids repainting for each removed node.
            _model.Nodes.Clear();
            treeViewAdv1.EndUpdate();

            labelState.Text = "Searching for deleted files...(this may take time on some disks, please be patient)";
            progress.Value = 0;
            m_scanner = new Scanner(disk.ToString(), disk.FS);
            m_scanner.ProgressUpdated += state_ProgressUpdated;
            m_scanner.ScanFinished += state_ScanFinished;
            m_scanner.StartScan();
            // The timer pulls results from the scanner. The scanner events only drive the progress
            // bar and the end of the scan.
            timerUpdate.Start();

        }

        /// <summary>
        /// Runs on the scanner's thread. Its body is posted to the UI thread with BeginInvoke, so
        /// it takes effect only when the event arrives off the UI thread.
        /// </summary>
        private void state_ScanFinished(object sender, EventArgs ea)
        {
            try
            {
                if (progress.InvokeRequired)
                {
                    progress.BeginInvoke(new MethodInvoker(() =>
                    {
                        timerUpdate.Stop();
                        timerUpdate_Tick(null, null);	// Final Update before process done
                        buttonRestore.Enabled = true;
                        buttonScan.Enabled = true;
                        progress.Value = 0;
                        labelState.Text = "Search completed";
                    }));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Scanner progress is a fraction. Multiplying by 100 fits the progress bar's range, so
        /// 0.42 becomes 42.
        /// </summary>
        public void state_ProgressUpdated(object sender, EventArgs ea)
        {
            try
            {
                if (progress.InvokeRequired)
                {
                    progress.BeginInvoke(new MethodInvoker(() =>
                    {
                        progress.Value = (int)(m_scanner.Progress * 100);
                    }));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Formats to about three significant digits: 512 gives "512" with grouping, 12.34 gives
        /// "12.3", and 3.456 gives "3.46".
        /// </summary>
        String ThreeNonZeroDigits(double value)
        {
            if (value >= 100)
            {
                return value.ToString("0,0");
            }
            else if (value >= 10)
            {
                return value.ToString("0.0");
            }
            else
            {
                return value.ToString("0.00");
            }
        }

        /// <summary>
        /// Picks the first unit whose next power of 1024 is not exceeded. For 1536, step 0 fails
        /// (1536 &gt; 1024) and step 1 passes, giving 1536/1024 = 1.5, shown as "1.50 KB". Exactly
        /// 1024 stays in bytes as "1,024 bytes", and 0 gives "0.00 bytes".
        /// </summary>
        public String ToFileSize(double value)
        {
            String[] suffix = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            for (int i = 0; i < suffix.Length; i++)
            {
                if (value <= (Math.Pow(1024, i + 1)))
                {
                    return ThreeNonZeroDigits(value / Math.Pow(1024, i)) + " " + suffix[i];
                }
            }

            // Reached only for values above 1024^9, which are shown in the largest unit.
            return ThreeNonZeroDigits(value / Math.Pow(1024, suffix.Length - 1)) + " " + suffix[suffix.Length - 1];

        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            try
            {
                if (m_scanner != null)
                {
                    // Each tick gets the scanner's full current list. The tree walk below reuses
                    // existing nodes, so files already shown are not added twice.
                    IList<INodeMetadata> nodes = m_scanner.GetDeletedFiles();

                    if (nodes != null)
                    {
                        // add only new ones..
                        foreach (INodeMetadata nm in nodes)
                        {
                            IFileSystemNode node = nm.GetFileSystemNode();

                            bool bHidden = true;
                            // With no filters, everything is shown. Otherwise a file must pass
                            // both filters, and an empty list counts as a pass. With folders
                            // ["C:\Docs"] and extensions [".txt"], "C:\Docs\a.txt" is shown and
                            // "C:\Docs\a.jpg" is hidden.
                            if (m_filterFolders.Count == 0 && m_filterExtensions.Count == 0)
                            {
                                bHidden = false;
                            }
                            else
                            {
                                bool bHiddenByFolder = true;
                                bool bHiddenByExtension = true;

                                if (m_filterFolders.Count == 0)
                                {
                                    bHiddenByFolder = false;
                                }
                                else
                                {
                                    foreach (var foldPath in m_filterFolders)
                                    {
                                        String pathLow = foldPath.ToLower();
                                        String pathNodeLow = node.Path.ToLower();
                                        // A case-insensitive prefix test on the full path, so a
                                        // filter of "C:\Doc" also matches "C:\Docs\...".
                                        if (pathNodeLow.IndexOf(pathLow) == 0)
                                        {
                                            bHiddenByFolder = false;
                                            break;
                                        }
                                    }
                                }
                                if (m_filterExtensions.Count == 0)
                                {
                                    bHiddenByExtension = false;
                                }
                                else
                                {
                                    foreach (var extPath in m_filterExtensions)
                                    {
                                        String extLow = extPath.ToLower();
                                        String pathNodeLow = node.Path.ToLower();
                                        // A case-insensitive suffix test on the full path, not a
                                        // parsed extension.
                                        if (pathNodeLow.EndsWith(extLow))
                                        {
                                            bHiddenByExtension = false;
                                            break;
                                        }
                                    }
                                }

                                if (bHiddenByFolder || bHiddenByExtension)
                                {
                                    bHidden = true;
                                }
                                else
                                {
                                    bHidden = false;
                                }
                            }

                            if (bHidden == false)
                            {
                                treeViewAdv1.BeginUpdate();
                                string path = node.Path;
                                // Strips a leading drive such as "C:\". For example,
                                // "C:\Docs\a.txt" becomes "Docs\a.txt", which splits into ["Docs",
                                // "a.txt"].
                                if (path.IndexOf(":\\") == 1)
                                {
                                    path = path.Substring(3);
                                }
                                string[] pathes = path.Split(new char[] { '\\' });
                                Node parent = _model.Root;
                                int cntPart = 0;
                                foreach (string part in pathes)
                                {
                                    cntPart++;
                                    bool bFound = false;
                                    // Existing children are matched by exact, case-sensitive text.
                                    // Each matched segment moves one level deeper without creating
                                    // anything.
                                    foreach (MyNode nChild in parent.Nodes)
                                    {
                                        if (String.Compare(nChild.Text, part, false) == 0)
                                        {
                                            parent = nChild;
                                            bFound = true;
                                            break;
                                        }
                                    }
                                    if (!bFound)
                                    {
                                        String sSize = "";
                                        String sTime = "";
                                        String sStatus = "";
                                        Color cClr = Color.White;
                                        Image imgFileIcon = null;
                                        INodeMetadata nmFile = null;
                                        // Only a node created for the last path segment gets file
                                        // details and the metadata reference. Folder nodes stay
                                        // blank and carry a null file reference.
                                        if (cntPart == pathes.Length)
                                        {
                                            sSize = ToFileSize(node.Size);
                                            sTime = node.LastModified.ToString(CultureInfo.CurrentCulture);
                                            sStatus = _recoveryDescriptions[nm.ChanceOfRecovery];
                                            cClr = _recoveryColors[nm.ChanceOfRecovery];
                                            String extNode = "";
                                            // GetExtension can throw on characters that are
                                            // invalid in a path. The file then falls back to the
                                            // empty-extension entry.
                                            try { extNode = System.IO.Path.GetExtension(node.Name); }
                                            catch (ArgumentException) { }
                                            if (!_extensionMap.ContainsKey(extNode))
                                            {
                                                _extensionMap[extNode] = new ExtensionInfo(extNode);
                                            }
                                            ExtensionInfo ExtInfo = _extensionMap[extNode];
                                            // Uses the extension's image only when it exists and
                                            // has a non-zero size. Otherwise it uses the embedded
                                            // default icon.
                                            if (ExtInfo.Image != null && !ExtInfo.Image.Size.IsEmpty)
                                            {
                                                imgFileIcon = ExtInfo.Image;
                                            }
                                            else
                                            {
                                                imgFileIcon = DefFileIcon;
                                            }
                                            nmFile = nm;
                                        }
                                        MyNode nNew = new MyNode(part, false, sSize, sTime, sStatus, cClr, imgFileIcon, nmFile);
                                        parent.Nodes.Add(nNew);
                                        parent = nNew;
                                    }
                                }
                                treeViewAdv1.EndUpdate();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the folder filter editor owned by this form. Its result is read on the next scan
        /// through SubFolders.loadSubFolders.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            SubFolders dlg = new SubFolders();
            dlg.Owner = this;
            dlg.DoShowDialog();
        }

        /// <summary>
        /// Opens the extension filter editor. Its list is read on the next scan through
        /// SubExts.loadSubExts.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            SubExts dlg = new SubExts();
            dlg.Owner = this;
            dlg.DoShowDialog();
        }



        /// <summary>
        /// The restore queue's finish handler. Like the scan finish handler, it posts its UI work
        /// with BeginInvoke and reports the counts gathered by MyDelegateMethod.
        /// </summary>
        private void save_ScanFinished(object sender, EventArgs ea)
        {
            try
            {
                if (progress.InvokeRequired)
                {
                    progress.BeginInvoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(String.Format("Restored {0} files from {1} selected", nRestoreDone, nRestoreTotal), "File Recovery Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        progress.Value = 0;
                        labelState.Text = "Recover completed";
                        buttonScan.Enabled = true;
                        buttonRestore.Enabled = true;
                    }));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread. Non-null event args count one more restored file. Null args only
        /// refresh the progress bar from the queue's fractional progress.
        /// </summary>
        public void MyDelegateMethod(EventArgs ea)
        {
            if (ea != null)
            {
                nRestoreDone++;
                labelState.Text = String.Format("Restoring deleted files...({0} from {1})", nRestoreDone, nRestoreTotal);
            }
            else
            {
                progress.Value = (int)(m_restore.m_progress * 100);
            }
        }

        public void save_ProgressUpdated(object sender, EventArgs ea)
        {
            try
            {
                if (progress.InvokeRequired)
                {
                    // Forwards the original event args, so MyDelegateMethod can tell a per-file
                    // event from a plain progress update.
                    progress.BeginInvoke(new MyDelegate(MyDelegateMethod), ea);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Walks the tree depth first, visiting children before their parent. It collects the file
        /// node of every checked row that carries metadata. Checked folder rows add nothing
        /// themselves, only through their checked descendants.
        /// </summary>
        private void getSelectedNodes(Node root, ref List<IFileSystemNode> l)
        {
            foreach (Node n in root.Nodes)
            {
                getSelectedNodes(n, ref l);
                MyNode nm = n as MyNode;
                if (nm.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    if (nm != null)
                    {
                        if (nm.FNode != null)
                        {
                            l.Add(nm.FNode.GetFileSystemNode());
                        }
                    }
                }
            }
        }

        private void buttonRestore_Click(object sender, EventArgs e)
        {
            // Restore files...
            if (m_scanner == null)
            {
                return;
            }

            System.Collections.Generic.List<KFS.FileSystems.IFileSystemNode> l = new List<IFileSystemNode>();
            // Only rows that are checked when Restore is pressed are collected. Nothing is queued
            // when the list is empty.
            getSelectedNodes(_model.Root, ref l);

            nRestoreTotal = l.Count;
            nRestoreDone = 0;

            if (l.Count > 0)
            {
                if (checkPlace.Checked)
                {
                    buttonScan.Enabled = false;
                    buttonRestore.Enabled = false;
                    labelState.Text = "Restoring deleted files...";
                    progress.Value = 0;
                    m_restore = new FileSavingQueue();
                    m_restore.bInplace = true;
                    m_restore.ProgressUpdated += save_ProgressUpdated;
                    m_restore.ProgressFinished += save_ScanFinished;
                    // In-place recovery still needs a target folder. A new temp subfolder named
                    // after the current tick count is created and passed to the queue.
                    string setDir = System.IO.Path.GetTempPath();
                    setDir += "\\" + String.Format("{0}", Environment.TickCount);
                    if (!Directory.Exists(setDir))
                    {
                        Directory.CreateDirectory(setDir);
                    }
                    m_restore.Push(setDir, l);
                }
                else
                {
                    FolderBrowserDialog dlg = new FolderBrowserDialog();
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The first character of each path is taken as the drive letter. Saving to
                        // the drive being scanned goes ahead only after the user answers Yes to
                        // the warning.
                        if (dlg.SelectedPath[0] != m_scanner.DiskName[0] || MessageBox.Show("WARNING: You are about to save this file to the same disk you are trying to recover from. This may cause recovery to fail, and overwrite your data permanently! Are you sure you wish to continue?", "Warning!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            buttonScan.Enabled = false;
                            buttonRestore.Enabled = false;
                            labelState.Text = "Restoring deleted files...";
                            progress.Value = 0;
                            m_restore = new FileSavingQueue();
                            m_restore.ProgressUpdated += save_ProgressUpdated;
                            m_restore.ProgressFinished += save_ScanFinished;
                            m_restore.Push(dlg.SelectedPath, l);
                        }
                    }
                }
            }
        }

        private void listFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }

        private void _tree_Click(object sender, EventArgs e)
        {
        }

		
		/// <summary>
		/// Only rows whose tag is a MyNode get the shared font and their status background.
		/// </summary>
		void _nodeTextBox_DrawText(object sender, Aga.Controls.Tree.NodeControls.DrawEventArgs e)
		{
			if (e.Node.Tag != null)
			{
				MyNode nm = e.Node.Tag as MyNode;
				if (nm != null)
				{
					e.Font = _childFont;
					m_rowBrush.Color = nm.BackColor;
					e.BackgroundBrush = m_rowBrush;
				}
			}
		}
		
        /// <summary>
        /// Recursively sets every descendant to the given state. Parents are left unchanged, so a
        /// partly checked subtree does not change its parent's box.
        /// </summary>
        void checkAllChildren(Node nChild, CheckState cstate)
        {
            foreach (Node n in nChild.Nodes)
            {
                MyNode nm = n as MyNode;
                nm.CheckState = cstate;
                checkAllChildren(n, cstate);
            }
        }

        /// <summary>
        /// Called after the user toggles a checkbox. The new state is read from the toggled node
        /// and copied to its whole subtree.
        /// </summary>
        void _checkStateChanged(object sender, TreePathEventArgs e)
        {
            if (e.Path.LastNode != null)
            {
                MyNode nd = e.Path.LastNode as MyNode;
                if (nd != null)
                {
                    checkAllChildren(nd, nd.CheckState);
                }
            }
        }

        /// <summary>
        /// Opens the license dialog on demand, whatever the current license state.
        /// </summary>
        private void labelLicenseStatus_Click(object sender, EventArgs e)
        {
            LicensePage dlg = new LicensePage();
            dlg.ShowDialog();
        }
    }
}
