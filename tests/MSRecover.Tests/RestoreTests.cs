/*
 * Pushes the nodes of deleted files from a fresh volume onto a FileSavingQueue and waits for it to
 * finish. ProgressUpdated events that carry arguments are counted as restored files. xUnit makes a
 * new instance per test, so both counters start at zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using KFS.FileSystems;
using Xunit;

namespace MSRecover.Tests
{
    public class RestoreTests
    {
        private int m_nFiles;
        private int m_nFinished;

        private void Restore(string dir, List<IFileSystemNode> files, bool bInplace)
        {
            FileSavingQueue queue = new FileSavingQueue();
            queue.bInplace = bInplace;
            // Updates with null arguments are not counted, so two restored files must give exactly
            // 2.
            queue.ProgressUpdated += (sender, e) => { if (e != null) m_nFiles++; };
            queue.ProgressFinished += delegate { m_nFinished++; };
            queue.Push(dir, files);
            // A timeout does not fail by itself; it shows up in the assertions that follow.
            // Progress must still reach 1.0 when a file fails.
            SpinWait.SpinUntil(() => m_nFinished > 0, 30000);
            Assert.Equal(1.0, queue.m_progress);
        }

        private static List<IFileSystemNode> Files(params string[] deleted)
        {
            Volumes.Make(deleted);
            return Volumes.Scan().Select(f => f.GetFileSystemNode()).ToList();
        }

        [Fact]
        public void RestoreWritesTheOriginalBytesToTheFolder()
        {
            string dir = Volumes.NewFolder();
            Restore(dir, Files("docs/a.txt", "docs/b.bin"), false);

            // Files land directly in the folder by name, without the docs level. a.txt sits in its
            // MFT record while b.bin does not, so both ways of reading data are checked.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Volumes.Folder, "docs", "a.txt")), File.ReadAllBytes(Path.Combine(dir, "a.txt")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Volumes.Folder, "docs", "b.bin")), File.ReadAllBytes(Path.Combine(dir, "b.bin")));
            Assert.Equal(2, m_nFiles);
            Assert.Equal(1, m_nFinished);
        }

        [Fact]
        public void InPlaceRestoreMovesTheFileToItsOriginalPath()
        {
            // E:\docs\b.bin is E:/docs/b.bin below the working directory here (MONO_IOMAP=all).
            string cwd = Environment.CurrentDirectory;
            string temp = Volumes.NewFolder();
            Environment.CurrentDirectory = Volumes.NewFolder();
            try
            {
                Restore(temp, Files("docs/b.bin"), true);
                Assert.Equal(File.ReadAllBytes(Path.Combine(Volumes.Folder, "docs", "b.bin")), File.ReadAllBytes(Path.Combine("E:", "docs", "b.bin")));
                // The copy first written to temp must be gone, so the file is moved, not copied.
                Assert.False(File.Exists(Path.Combine(temp, "b.bin")));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void AFileThatCannotBeWrittenIsSkippedAndNotCounted()
        {
            // The target folder is a file, so nothing can be written below it.
            Restore(Path.Combine(Volumes.Folder, "keep.txt"), Files("docs/a.txt"), false);
            // Nothing was written, yet ProgressFinished is still raised once.
            Assert.Equal(0, m_nFiles);
            Assert.Equal(1, m_nFinished);
        }
    }
}
