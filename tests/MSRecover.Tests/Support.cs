using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KFS.Disks;
using KFS.FileSystems;
using Microsoft.Win32;
using MSRecover;
using Xunit;

// Forms and the registry are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MSRecover.Tests
{
    /// <summary>
    /// Volumes made by MakeVolume from one folder: a live keep.txt, docs\a.txt small enough to sit
    /// in its MFT record and docs\b.bin that does not.
    /// </summary>
    static class Volumes
    {
        // Everything a run writes, deleted when it ends.
        private static readonly string Root = MakeRoot();
        public static readonly string Folder = MakeFolder();

        static string MakeRoot()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "msrecover-" + Guid.NewGuid().ToString("N"))).FullName;
            AppDomain.CurrentDomain.DomainUnload += delegate { Directory.Delete(root, true); };
            return root;
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString("N"))).FullName;
        }

        static string MakeFolder()
        {
            string folder = NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "docs"));
            File.WriteAllText(Path.Combine(folder, "docs", "a.txt"), new string('a', 100));
            byte[] data = new byte[10000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(Path.Combine(folder, "docs", "b.bin"), data);
            File.WriteAllText(Path.Combine(folder, "keep.txt"), "kept");
            return folder;
        }

        public static string Make(params string[] deleted)
        {
            string image = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".img");
            Assert.Equal(0, MakeVolume.Program.Main(new[] { image, Folder }.Concat(deleted).ToArray()));
            Environment.SetEnvironmentVariable("KFS_VOLUMES", "E=" + image);
            return image;
        }

        /// <summary>
        /// The deleted files that a finished scan of the last volume made lists.
        /// </summary>
        public static List<INodeMetadata> Scan()
        {
            Disk disk = DiskLoader.LoadLogicalVolumes()[0];
            Scanner scanner = new Scanner(disk.ToString(), disk.FS);
            ManualResetEvent done = new ManualResetEvent(false);
            scanner.ScanFinished += delegate { done.Set(); };
            scanner.StartScan();
            Assert.True(done.WaitOne(30000));
            return scanner.GetDeletedFiles().OrderBy(f => f.GetFileSystemNode().Path).ToList();
        }
    }

    /// <summary>
    /// Starts every test from a clean MSRCMHome key, as a first run does, and leaves none.
    /// </summary>
    public abstract class CleanSettings : IDisposable
    {
        protected CleanSettings()
        {
            Dispose();
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree("Software\\MSRCMHome", false);
            Registry.CurrentUser.DeleteSubKeyTree("Software\\MSRCMHome", false);
        }

        protected static object Get(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return field.GetValue(o);
                }
            }
        }

        protected static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Shows Form1 on the volume Volumes.Make set, clicks Start Scan and pumps its messages
        /// until the scan is done.
        /// </summary>
        protected Form1 ScanInForm()
        {
            Form1 form = new Form1();
            form.Show();
            Call(form, "buttonScan_Click", null, EventArgs.Empty);
            Label state = (Label)Get(form, "labelState");
            Stopwatch watch = Stopwatch.StartNew();
            while (state.Text != "Search completed" && watch.ElapsedMilliseconds < 30000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal("Search completed", state.Text);
            return form;
        }
    }
}
