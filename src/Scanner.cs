using System;
using System.Collections.Generic;
using System.Threading;
using KFS.FileSystems;
using KFS.FileSystems.NTFS;

namespace MSRecover
{
    /// <summary>
    /// Walks every MFT record of a volume on a background thread and lists its deleted files.
    /// </summary>
    public class Scanner
    {
        private const ulong RootRecord = 5;
        // Deeper parent chains are taken for loops in a damaged MFT.
        private const int MaxDepth = 256;

        private string m_diskName;
        private FileSystemNTFS m_fs;
        private double m_progress;
        private List<INodeMetadata> m_deletedFiles = new List<INodeMetadata>();
        private Dictionary<ulong, LightweightMFTRecord> m_records = new Dictionary<ulong, LightweightMFTRecord>();

        public event EventHandler ProgressUpdated = delegate { };
        public event EventHandler ScanFinished = delegate { };

        public Scanner(string diskName, IFileSystem fs)
        {
            m_diskName = diskName;
            m_fs = (FileSystemNTFS)fs;
        }

        public string DiskName
        {
            get { return m_diskName; }
        }

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        public double Progress
        {
            get { return m_progress; }
        }

        public void StartScan()
        {
            Thread thread = new Thread(Scan);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// A copy of the files found so far.
        /// </summary>
        public IList<INodeMetadata> GetDeletedFiles()
        {
            lock (m_deletedFiles)
            {
                return new List<INodeMetadata>(m_deletedFiles);
            }
        }

        private void Scan()
        {
            HashSet<long> usedClusters = new HashSet<long>();
            List<MFTRecord> files = new List<MFTRecord>();
            int nPercent = 0;
            foreach (MFTRecord record in m_fs.GetMFTRecords())
            {
                LightweightMFTRecord light = new LightweightMFTRecord(record);
                m_records[light.RecordNumber] = light;
                if (!record.IsDeleted)
                {
                    usedClusters.UnionWith(record.GetClusters());
                }
                else if (!record.IsDirectory && record.Size > 0)
                {
                    // Listed now when its folders are already walked, else at the end.
                    record.ChanceOfRecovery = FileRecoveryStatus.Calculating;
                    files.Add(record);
                    record.Path = BuildPath(light, false, 0);
                    if (record.Path != null)
                    {
                        AddDeletedFile(record);
                    }
                }
                m_progress = Math.Min(1.0, (double)(record.RecordNum + 1) / m_fs.MFTRecordCount);
                if ((int)(m_progress * 100) != nPercent)
                {
                    nPercent = (int)(m_progress * 100);
                    ProgressUpdated(this, EventArgs.Empty);
                }
            }
            foreach (MFTRecord record in files)
            {
                if (record.Path == null)
                {
                    record.Path = BuildPath(m_records[record.RecordNum], true, 0);
                    AddDeletedFile(record);
                }
                record.ChanceOfRecovery = GetChance(record, usedClusters);
            }
            m_progress = 1;
            ProgressUpdated(this, EventArgs.Empty);
            ScanFinished(this, EventArgs.Empty);
        }

        private void AddDeletedFile(MFTRecord record)
        {
            lock (m_deletedFiles)
            {
                m_deletedFiles.Add(record);
            }
        }

        /// <summary>
        /// Rebuilds "E:\docs\a.txt" from the parent chain. While an ancestor is not walked yet it
        /// returns null, or with bFinal puts the record under the volume's root.
        /// </summary>
        private string BuildPath(LightweightMFTRecord record, bool bFinal, int depth)
        {
            if (record.Path == null)
            {
                LightweightMFTRecord parent;
                if (record.RecordNumber == RootRecord)
                {
                    record.Path = m_diskName.Substring(0, 2);
                }
                else if (depth < MaxDepth && m_records.TryGetValue(record.ParentRecord, out parent))
                {
                    string parentPath = BuildPath(parent, bFinal, depth + 1);
                    if (parentPath != null)
                    {
                        record.Path = parentPath + "\\" + record.FileName;
                    }
                }
                else if (bFinal)
                {
                    record.Path = m_diskName.Substring(0, 2) + "\\" + record.FileName;
                }
            }
            return record.Path;
        }

        /// <summary>
        /// Data inside the record is safe; else the chance falls with the share of its clusters
        /// that a record in use now holds.
        /// </summary>
        private static FileRecoveryStatus GetChance(MFTRecord record, HashSet<long> usedClusters)
        {
            if (record.IsResident)
            {
                return FileRecoveryStatus.ExcellentChance;
            }
            int nClusters = 0;
            int nUsed = 0;
            foreach (long cluster in record.GetClusters())
            {
                nClusters++;
                if (usedClusters.Contains(cluster))
                {
                    nUsed++;
                }
            }
            if (nUsed == 0)
            {
                return FileRecoveryStatus.GoodChance;
            }
            return nUsed == nClusters ? FileRecoveryStatus.BadChanceOverwriteFull : FileRecoveryStatus.BadChanceOverwritePart;
        }
    }
}
