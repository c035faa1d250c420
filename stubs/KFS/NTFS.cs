// Stand-in for the KFS disk library (KFS.FileSystems.NTFS): every MFT record of an NTFS volume,
// deleted ones included, parsed by the served DiscUtils package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiscUtils.Ntfs;
using DiscUtils.Ntfs.Internals;

namespace KFS.FileSystems.NTFS
{
    public class FileSystemNTFS : IFileSystem
    {
        private NtfsFileSystem m_ntfs;
        private ulong m_recordCount;

        public FileSystemNTFS(Stream stream)
        {
            // Byte 0x40 of the boot sector: clusters per MFT record, or 2^-n bytes when negative.
            byte[] boot = new byte[512];
            stream.Read(boot, 0, boot.Length);
            m_ntfs = new NtfsFileSystem(stream);
            sbyte perRecord = (sbyte)boot[0x40];
            long recordSize = perRecord > 0 ? perRecord * m_ntfs.ClusterSize : 1L << -perRecord;
            m_recordCount = (ulong)(m_ntfs.GetFileLength("$MFT") / recordSize);
        }

        /// <summary>
        /// The number of record slots in the MFT; records are numbered below it.
        /// </summary>
        public ulong MFTRecordCount
        {
            get { return m_recordCount; }
        }

        public IEnumerable<MFTRecord> GetMFTRecords()
        {
            foreach (MasterFileTableEntry entry in m_ntfs.GetMasterFileTable().GetEntries(EntryStates.All))
            {
                yield return new MFTRecord(entry);
            }
        }
    }

    /// <summary>
    /// One MFT record; a deleted file's record keeps its name, parent, size, time and data.
    /// </summary>
    public class MFTRecord : IFileSystemNode, INodeMetadata
    {
        private MasterFileTableEntry m_entry;
        private FileNameAttribute m_name;
        private GenericAttribute m_data;

        public MFTRecord(MasterFileTableEntry entry)
        {
            m_entry = entry;
            // A record may hold a short DOS name beside its long one.
            m_name = entry.Attributes.OfType<FileNameAttribute>().FirstOrDefault(a => a.FileNameNamespace != NtfsNamespace.Dos);
            m_data = entry.Attributes.FirstOrDefault(a => a.AttributeType == AttributeType.Data && String.IsNullOrEmpty(a.Name));
        }

        public string FileName { get { return m_name == null ? null : m_name.FileName; } }
        public string Name { get { return FileName; } }
        public string Path { get; set; }
        public bool IsDirectory { get { return (m_entry.Flags & MasterFileTableEntryFlags.IsDirectory) != 0; } }
        public bool IsDeleted { get { return (m_entry.Flags & MasterFileTableEntryFlags.InUse) == 0; } }
        public ulong RecordNum { get { return (ulong)m_entry.SelfIndex; } }
        public ulong ParentDirectory { get { return m_name == null ? 0 : (ulong)m_name.ParentDirectory.RecordIndex; } }
        public ulong Size { get { return m_data == null ? 0 : (ulong)m_data.ContentLength; } }
        public DateTime LastModified { get { return m_entry.Attributes.OfType<StandardInformationAttribute>().First().ModificationTime.ToLocalTime(); } }
        public FileRecoveryStatus ChanceOfRecovery { get; set; }

        /// <summary>
        /// True when the data sits inside the record itself.
        /// </summary>
        public bool IsResident
        {
            get { return m_data != null && m_data.IsResident; }
        }

        public IFileSystemNode GetFileSystemNode()
        {
            return this;
        }

        /// <summary>
        /// Every cluster that the record's non-resident attributes point at.
        /// </summary>
        public IEnumerable<long> GetClusters()
        {
            foreach (GenericAttribute attribute in m_entry.Attributes.Where(a => !a.IsResident))
            {
                foreach (var range in m_entry.GetClusters(attribute))
                {
                    for (long cluster = range.Offset; cluster < range.Offset + range.Count; cluster++)
                    {
                        yield return cluster;
                    }
                }
            }
        }

        public byte[] GetBytes(ulong offset, ulong length)
        {
            byte[] buffer = new byte[length];
            m_data.Content.Read((long)offset, buffer, 0, buffer.Length);
            return buffer;
        }
    }
}
