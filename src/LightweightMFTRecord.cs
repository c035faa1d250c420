/*
 * Keeps a few values read from an NTFS MFTRecord (file name, directory flag, its own record number
 * and its parent record number), plus a Path that callers fill in later.
 */
using KFS.FileSystems.NTFS;

namespace MSRecover
{
    public class LightweightMFTRecord
    {
        private string _fileName;
        private string _path;
        private bool _isDirectory;
        private ulong _recordNumber;
        private ulong _parentRecord;
        /// <summary>
        /// Reads its values from the given record once. Every property except Path has a private
        /// setter, so these four values cannot change after construction.
        /// </summary>
        public LightweightMFTRecord(MFTRecord record)
        {
            this.FileName = record.FileName;
            this.IsDirectory = record.IsDirectory;
            this.RecordNumber = record.RecordNum;
            this.ParentRecord = record.ParentDirectory;
        }
        public string FileName
        {
            get
            {
                return _fileName;
            }
            private set
            {
                _fileName = value;
            }
        }
        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns it.
        /// </summary>
        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }
        public bool IsDirectory
        {
            get
            {
                return _isDirectory;
            }
            private set
            {
                _isDirectory = value;
            }
        }
        public ulong RecordNumber
        {
            get
            {
                return _recordNumber;
            }
            private set
            {
                _recordNumber = value;
            }
        }
        /// <summary>
        /// Filled from the record's ParentDirectory value, not from a member with the same name.
        /// </summary>
        public ulong ParentRecord
        {
            get
            {
                return _parentRecord;
            }
            private set
            {
                _parentRecord = value;
            }
        }
    }
}
