using System;
using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    /// <summary>
    /// Wraps one header of an open data file through the data-folder handle; nothing is cached
    /// locally, so every call goes to the native layer.
    /// </summary>
    public sealed class XioHeader : IVirtualHeader {
        public XioHeader(IVirtualDataFolder df, int fileNum, int headNum, IVirtualDictionary dict) {
            m_df = df;
            m_fileNum = fileNum;
            m_headNum = headNum;
            m_dict = dict;
        }

        /// <summary>
        /// Rebinds this instance to another folder, file and header without allocating a new
        /// wrapper; all four values are replaced together.
        /// </summary>
        public void Initialize(IVirtualDataFolder df, int fileNum, int headNum, IVirtualDictionary dict) {
            m_df = df;
            m_fileNum = fileNum;
            m_headNum = headNum;
            m_dict = dict;
        }

        // Throws an exception if a major error is detected; returns true if a duplicate-key error
        // is detected; returns false otherwise.
        private bool HandleError(int status) {
            return Module.CheckStatus(status, 0, false);
        }

        // Class properties
        private unsafe void* DataFolder {
            // Each call reads the folder's current handle, so a reopened folder is picked up; the
            // pointer is only valid while that handle is.
            get {
                IntPtr handle = m_df.Handle;
                return handle.ToPointer();
            }
        }

        public int HeaderNum {
            get {
                return m_headNum;
            }
        }

        public IVirtualDictionary Dictionary {
            get {
                return m_dict;
            }
        }

        // Fetches the current record in the cursor and returns it.  Unlike most of the other virtual
        // cursors, however, the header is not fetched into a local cache.  The purpose of this function
        // is that it remains there until modified, prepping the server for a fast update.
        public unsafe bool FetchCurrent(bool doLock) {
            // The file and header numbers are narrowed to short for the native call, so values
            // outside the Int16 range wrap silently.
            int status = Module.xio_rd_header(DataFolder, (short) m_fileNum, (short) m_headNum, doLock);
            return HandleError(status);
        }

        // Release the record in the cursor.
        public unsafe void ReleaseCurrent() {
            // Only a failing status matters here; the duplicate-key result of the error check is
            // discarded.
            int status = Module.FreeHeader(DataFolder, (short) m_fileNum, (short) m_headNum);
            HandleError(status);
        }

        // Writes the current record.
        public void Update() {
            // Unlike the other calls, the write takes no folder handle and relies on the header
            // read earlier by FetchCurrent.
            int status = Module.tsio_wr_header((short) m_fileNum, (short) m_headNum);
            HandleError(status);
        }

        // Class fields
        private IVirtualDataFolder m_df;
        private int m_fileNum;
        private int m_headNum;
        private IVirtualDictionary m_dict;
    }
}
