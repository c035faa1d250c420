/*
 * Each Push starts its own background thread. That thread copies the listed nodes into dir chunk
 * by chunk and, when bInplace is set, moves each copy to the folder the node came from. A file
 * that fails is skipped silently but still counts toward m_progress. Events are raised on the
 * worker thread, so UI handlers must marshal to their own thread. Two Push calls run at the same
 * time and share m_progress and the events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using KFS.FileSystems;

namespace MSRecover
{
    /// <summary>
    /// Saves recovered files on a background thread. ProgressUpdated comes with null after
    /// m_progress changes and with EventArgs.Empty for each file written; ProgressFinished once
    /// at the end.
    /// </summary>
    public class FileSavingQueue
    {
        private const ulong ChunkSize = 1 << 20;

        public bool bInplace = false;
        public double m_progress = 0;

        public event EventHandler ProgressUpdated = delegate { };
        public event EventHandler ProgressFinished = delegate { };

        public void Push(string dir, List<IFileSystemNode> files)
        {
            Thread thread = new Thread(() => Save(dir, files));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Save(string dir, List<IFileSystemNode> files)
        {
            for (int i = 0; i < files.Count; i++)
            {
                IFileSystemNode file = files[i];
                try
                {
                    string target = Path.Combine(dir, file.Name);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (FileStream output = File.Create(target))
                    {
                        for (ulong offset = 0; offset < file.Size; offset += ChunkSize)
                        {
                            // The last read is cut to what remains: a 2.5 MiB file is read as 1
                            // MiB, 1 MiB, then 0.5 MiB, and a zero-size file gives an empty
                            // target.
                            byte[] data = file.GetBytes(offset, Math.Min(ChunkSize, file.Size - offset));
                            output.Write(data, 0, data.Length);
                        }
                    }
                    // In place, the copy in dir moves to where the file was.
                    if (bInplace)
                    {
                        string folder = Path.GetDirectoryName(file.Path);
                        Directory.CreateDirectory(folder);
                        File.Move(target, Path.Combine(folder, file.Name));
                    }
                    ProgressUpdated(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                }
                // Counts every file, saved or not: with 4 files it goes 0.25, 0.5, 0.75, 1.
                m_progress = (double)(i + 1) / files.Count;
                ProgressUpdated(this, null);
            }
            ProgressFinished(this, EventArgs.Empty);
        }
    }
}
