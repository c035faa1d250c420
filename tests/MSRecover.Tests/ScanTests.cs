/*
 * Runs the Scanner over the image that Volumes.Make writes, loaded through DiskLoader. It checks
 * the deleted files' paths, sizes and recovery chances, the final progress, and that a single
 * ScanFinished is raised off the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using KFS.Disks;
using KFS.FileSystems;
using DiscUtils.Ntfs;
using Xunit;

namespace MSRecover.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanListsTheDeletedFilesWithTheirPathsSizesAndStatuses()
        {
            Volumes.Make("docs/a.txt", "docs/b.bin");
            Disk disk = DiskLoader.LoadLogicalVolumes().Single();
            Scanner scanner = new Scanner(disk.ToString(), disk.FS);
            int nFinished = 0;
            Thread finishedOn = null;
            scanner.ScanFinished += delegate { nFinished++; finishedOn = Thread.CurrentThread; };
            scanner.StartScan();
            SpinWait.SpinUntil(() => nFinished > 0, 30000);
            // The pause gives a second ScanFinished time to arrive before the count is checked.
            Thread.Sleep(200);

            List<INodeMetadata> files = scanner.GetDeletedFiles().OrderBy(f => f.GetFileSystemNode().Path).ToList();
            Assert.Equal(new[] { "E:\\docs\\a.txt", "E:\\docs\\b.bin" }, files.Select(f => f.GetFileSystemNode().Path));
            // These are the source files' sizes: 100 characters in a.txt and 10,000 random bytes
            // in b.bin.
            Assert.Equal(new ulong[] { 100, 10000 }, files.Select(f => f.GetFileSystemNode().Size));
            Assert.Equal(new[] { "ExcellentChance", "GoodChance" }, files.Select(f => f.ChanceOfRecovery.ToString()));
            Assert.Equal(1.0, scanner.Progress);
            Assert.Equal(1, nFinished);
            Assert.NotEqual(Thread.CurrentThread, finishedOn);
        }

        [Fact]
        public void AFileWhoseClustersALiveFileHoldsIsCompletelyOverwritten()
        {
            // A deleted copy of the live b.bin's record, in the free record 40.
            string image = Volumes.Make();
            using (FileStream stream = new FileStream(image, FileMode.Open))
            using (NtfsFileSystem ntfs = new NtfsFileSystem(stream))
            using (Stream mft = ntfs.OpenFile("$MFT", FileMode.Open, FileAccess.ReadWrite))
            {
                byte[] record = new byte[1024];
                // The low 48 bits of the file id are the record number, and records here are 1024
                // bytes.
                mft.Position = (ntfs.GetFileId("docs\\b.bin") & 0xFFFFFFFFFFFF) * 1024;
                mft.Read(record, 0, record.Length);
                // Clearing bit 0 of the flags marks the copy deleted. Offset 0x2C holds the
                // record's own number, which is set to 40 to match its new slot.
                record[0x16] &= 0xFE;
                BitConverter.GetBytes(40).CopyTo(record, 0x2C);
                mft.Position = 40 * 1024;
                mft.Write(record, 0, record.Length);
            }

            // Make deleted nothing, so the forged copy is the only deleted file, and it keeps
            // b.bin's name and parent.
            INodeMetadata file = Volumes.Scan().Single();
            Assert.Equal("E:\\docs\\b.bin", file.GetFileSystemNode().Path);
            Assert.Equal(FileRecoveryStatus.BadChanceOverwriteFull, file.ChanceOfRecovery);
        }
    }
}
