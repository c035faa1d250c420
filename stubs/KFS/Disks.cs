// Stand-in for the KFS disk library (KFS.Disks): a volume is an NTFS image file named in the
// environment setting KFS_VOLUMES, e.g. "E=/path/e.img;F=/path/f.img", in place of a raw device.
using System;
using System.Collections.Generic;
using System.IO;
using KFS.FileSystems;
using KFS.FileSystems.NTFS;

namespace KFS.Disks
{
    public class Disk
    {
        private string m_drive;
        private IFileSystem m_fs;

        public Disk(string drive, IFileSystem fs)
        {
            m_drive = drive;
            m_fs = fs;
        }

        public IFileSystem FS
        {
            get { return m_fs; }
        }

        public override string ToString()
        {
            return m_drive + ": (NTFS)";
        }
    }

    public static class DiskLoader
    {
        public static List<Disk> LoadLogicalVolumes()
        {
            List<Disk> disks = new List<Disk>();
            string setting = Environment.GetEnvironmentVariable("KFS_VOLUMES") ?? "";
            foreach (string volume in setting.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = volume.Split(new char[] { '=' }, 2);
                Stream stream = new FileStream(parts[1], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                disks.Add(new Disk(parts[0], new FileSystemNTFS(stream)));
            }
            return disks;
        }
    }
}
