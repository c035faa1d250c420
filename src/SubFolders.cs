/*
 * Keeps a list of strings as a multi-string value under HKCU\Software\MSRCMHome. The constructor
 * fixes the value name: "Folders" by default, or another name passed by a subclass. DoShowDialog
 * loads the value into the list box, lets the user add trimmed entries and remove the selected
 * one, and writes the whole list back only on OK. The static LoadList reads the same value without
 * showing any form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MSRecover
{
    /// <summary>
    /// Edits a saved list of search filters; this one keeps the folders a scan shows files under.
    /// </summary>
    public partial class SubFolders : Form
    {
        private const string KeyName = "HKEY_CURRENT_USER\\Software\\MSRCMHome";
        private string m_valueName;

        public SubFolders() : this("Folders", "Show only deleted files under these folders (e.g. E:\\docs):")
        {
        }

        protected SubFolders(string valueName, string caption)
        {
            InitializeComponent();
            m_valueName = valueName;
            Text = valueName;
            labelCaption.Text = caption;
        }

        public static List<string> loadSubFolders()
        {
            return LoadList("Folders");
        }

        protected static List<string> LoadList(string valueName)
        {
            // Registry.GetValue gives null when the key or the value is missing, and a value of
            // another registry type fails the cast, so both cases read as an empty list.
            string[] values = Registry.GetValue(KeyName, valueName, null) as string[];
            return new List<string>(values ?? new string[0]);
        }

        /// <summary>
        /// Shows the saved list for editing, modal over the Owner: OK saves it, Cancel drops the
        /// changes.
        /// </summary>
        public void DoShowDialog()
        {
            listEntries.Items.Clear();
            listEntries.Items.AddRange(LoadList(m_valueName).ToArray());
            if (ShowDialog() == DialogResult.OK)
            {
                string[] values = new string[listEntries.Items.Count];
                listEntries.Items.CopyTo(values, 0);
                Registry.SetValue(KeyName, m_valueName, values, RegistryValueKind.MultiString);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Blank input is ignored, but duplicates are not checked, so the same entry can be
            // added twice.
            if (textEntry.Text.Trim().Length > 0)
            {
                listEntries.Items.Add(textEntry.Text.Trim());
                textEntry.Text = "";
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listEntries.SelectedIndex != -1)
            {
                listEntries.Items.RemoveAt(listEntries.SelectedIndex);
            }
        }
    }
}
