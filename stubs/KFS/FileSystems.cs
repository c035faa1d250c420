// Stand-in for the KFS disk library (KFS.FileSystems): the node and metadata types that the
// scanner lists and the restore reads.
using System;

namespace KFS.FileSystems
{
    public enum FileRecoveryStatus
    {
        Unknown,
        ExcellentChance,
        GoodChance,
        Calculating,
        BadChanceOverwritePart,
        BadChanceOverwriteFull,
    }

    public interface IFileSystem
    {
    }

    public interface IFileSystemNode
    {
        string Name { get; }
        string Path { get; set; }
        ulong Size { get; }
        DateTime LastModified { get; }
        byte[] GetBytes(ulong offset, ulong length);
    }

    public interface INodeMetadata
    {
        IFileSystemNode GetFileSystemNode();
        FileRecoveryStatus ChanceOfRecovery { get; set; }
    }
}
