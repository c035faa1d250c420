// Stand-in tool for making a volume: writes an NTFS image holding a folder's tree, then marks
// the named files deleted the way Windows leaves them (MFT record in-use flag cleared, name,
// parent and data kept), so that the KFS stand-in has deleted files to find.
using System;
using System.IO;
using DiscUtils;
using DiscUtils.Ntfs;

namespace MakeVolume
{
    public static class Program
    {
        /// <summary>
        /// MakeVolume image folder [file to delete, relative to the folder]...
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: MakeVolume <image> <folder> [file to delete, relative to the folder]...");
                return 1;
            }
            string folder = Path.GetFullPath(args[1]);
            long bytes = 0;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                bytes += new FileInfo(file).Length;
            }
            // Room for the NTFS metadata (8 MiB) and twice the files, in whole MiB.
            long size = ((bytes * 2 >> 20) + 9) << 20;
            using (FileStream stream = new FileStream(args[0], FileMode.Create))
            {
                stream.SetLength(size);
                using (NtfsFileSystem ntfs = NtfsFileSystem.Format(stream, "MSRecover", Geometry.FromCapacity(size), 0, size / 512))
                {
                    Copy(ntfs, folder, "");
                    for (int i = 2; i < args.Length; i++)
                    {
                        MarkDeleted(ntfs, args[i].Replace('/', '\\'));
                    }
                }
            }
            return 0;
        }

        private static void Copy(NtfsFileSystem ntfs, string folder, string target)
        {
            foreach (string dir in Directory.GetDirectories(folder))
            {
                string name = target + Path.GetFileName(dir);
                ntfs.CreateDirectory(name);
                Copy(ntfs, dir, name + "\\");
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                using (Stream output = ntfs.OpenFile(target + Path.GetFileName(file), FileMode.Create))
                using (Stream input = File.OpenRead(file))
                {
                    input.CopyTo(output);
                }
            }
        }

        private static void MarkDeleted(NtfsFileSystem ntfs, string path)
        {
            long record = ntfs.GetFileId(path) & 0xFFFFFFFFFFFF;
            using (Stream mft = ntfs.OpenFile("$MFT", FileMode.Open, FileAccess.ReadWrite))
            {
                // The in-use flag is bit 0 of the 16-bit flags at 0x16 of the 1024-byte record.
                mft.Position = record * 1024 + 0x16;
                int flags = mft.ReadByte();
                mft.Position = record * 1024 + 0x16;
                mft.WriteByte((byte)(flags & ~1));
            }
        }
    }
}
