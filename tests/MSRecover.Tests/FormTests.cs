/*
 * Drives Form1 and its dialogs through the reflection helpers Get and Call, each test starting
 * from the MSRCMHome keys that CleanSettings removes. Volume tests scan an image from Volumes.Make
 * in the shown form, and the rest check saved filters, trial expiry and a refused registration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using KFS.FileSystems;
using Microsoft.Win32;
using Xunit;

namespace MSRecover.Tests
{
    public class FormTests : CleanSettings
    {
        private const string LicenseKey = "HKEY_LOCAL_MACHINE\\Software\\MSRCMHome\\Global";

        private static IEnumerable<MyNode> Flatten(IEnumerable<Node> nodes)
        {
            // Yields each node before its descendants, depth first. Every node is cast to MyNode,
            // so a node of any other type would throw.
            return nodes.Cast<MyNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
        }

        [Fact]
        public void CheckingAFolderChecksItsFilesAndRestoreCollectsTheCheckedFilesOnly()
        {
            Volumes.Make("docs/a.txt", "docs/b.bin", "keep.txt");
            using (Form1 form = ScanInForm())
            {
                TreeModel model = (TreeModel)Get(form, "_model");
                MyNode docs = model.Nodes.Cast<MyNode>().Single(n => n.Text == "docs");
                docs.CheckState = CheckState.Checked;
                // The handler is called by hand with the path to docs, as the tree would raise it.
                // The test expects it to push the check down to every node below.
                Call(form, "_checkStateChanged", null, new TreePathEventArgs(new TreePath(docs)));

                Assert.All(Flatten(docs.Nodes), n => Assert.Equal(CheckState.Checked, n.CheckState));
                List<IFileSystemNode> selected = new List<IFileSystemNode>();
                // Only the two files under the checked folder are expected. keep.txt is deleted
                // but stays unchecked, and the docs folder itself adds no entry.
                Call(form, "getSelectedNodes", model.Root, selected);
                Assert.Equal(new[] { "E:\\docs\\a.txt", "E:\\docs\\b.bin" }, selected.Select(f => f.Path).OrderBy(p => p));
            }
        }

        private static void SaveThroughDialog(SubFolders dlg, string entry)
        {
            dlg.Shown += delegate
            {
                TextBox text = (TextBox)Get(dlg, "textEntry");
                Button add = (Button)Get(dlg, "buttonAdd");
                // The first Add runs with an empty text box. The single entries asserted later
                // show that it must save nothing.
                add.PerformClick();
                text.Text = entry;
                add.PerformClick();
                ((Button)Get(dlg, "buttonOK")).PerformClick();
            };
            dlg.DoShowDialog();
        }

        [Fact]
        public void SavedFiltersComeBackAndAScanShowsOnlyTheMatchingFiles()
        {
            SaveThroughDialog(new SubFolders(), "E:\\docs");
            SaveThroughDialog(new SubExts(), ".txt");
            // Both lists are read back through the static loaders, so they must outlive the dialog
            // instances.
            Assert.Equal(new[] { "E:\\docs" }, SubFolders.loadSubFolders());
            Assert.Equal(new[] { ".txt" }, SubExts.loadSubExts());

            Volumes.Make("docs/a.txt", "docs/b.bin", "keep.txt");
            using (Form1 form = ScanInForm())
            {
                TreeModel model = (TreeModel)Get(form, "_model");
                // Folder nodes have no FNode and are left out. Of the three deleted files only
                // a.txt is in E:\docs and ends in .txt, so b.bin fails on the extension and
                // keep.txt on the folder.
                Assert.Equal(new[] { "E:\\docs\\a.txt" }, Flatten(model.Nodes).Where(n => n.FNode != null).Select(n => n.FNode.GetFileSystemNode().Path));
            }
        }

        [Fact]
        public void AFirstRunShowsA30DayTrial()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Assert.Equal("Trial version: 30 days left", ((Label)Get(form, "labelLicenseStatus")).Text);
                Assert.True(Form1.g_bLicenseLocal);
                Assert.False(Form1.IsExpired);
            }
        }

        [Fact]
        public void ATrialStarted31DaysAgoHasExpired()
        {
            int secondsSinceEpoch = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            // The trial start is written 31 × 86,400 = 2,678,400 seconds before now, one day past
            // the 30 days.
            Registry.SetValue(LicenseKey, "Local", (secondsSinceEpoch - 31 * 24 * 60 * 60).ToString());
            using (Form1 form = new Form1())
            {
                form.UpdateLicenseInfo(false);
                Assert.True(Form1.IsExpired);
                Assert.Equal("Trial expired: click to register", ((Label)Get(form, "labelLicenseStatus")).Text);
            }
        }

        [Fact]
        public void TheLicenceServerRefusesARegistrationAndNothingIsStored()
        {
            LicenseServer.Program.Start(ConfigurationManager.AppSettings["LicenseServer"]);
            using (Form1 form = new Form1())
            {
                form.Show();
                using (LicensePage page = new LicensePage())
                {
                    Assert.False((bool)Call(page, "Register", "Jane Doe", "ABCD-1234"));
                }
                Assert.Null(Registry.GetValue(LicenseKey, "Name", null));
                Assert.False(Form1.IsLicenseIsValid);
                Assert.Equal("Trial version: 30 days left", ((Label)Get(form, "labelLicenseStatus")).Text);
            }
        }
    }
}
