using System.Collections.Generic;
using System.Linq;
using System.Threading;
using KFS.Disks;
using KFS.FileSystems;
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
            Thread.Sleep(200);

            List<INodeMetadata> files = scanner.GetDeletedFiles().OrderBy(f => f.GetFileSystemNode().Path).ToList();
            Assert.Equal(new[] { "E:\\docs\\a.txt", "E:\\docs\\b.bin" }, files.Select(f => f.GetFileSystemNode().Path));
            Assert.Equal(new ulong[] { 100, 10000 }, files.Select(f => f.GetFileSystemNode().Size));
            Assert.Equal(new[] { "ExcellentChance", "GoodChance" }, files.Select(f => f.ChanceOfRecovery.ToString()));
            Assert.Equal(1.0, scanner.Progress);
            Assert.Equal(1, nFinished);
            Assert.NotEqual(Thread.CurrentThread, finishedOn);
        }
    }
}
