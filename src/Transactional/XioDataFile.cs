/*
 * Tracks one data file opened within a folder session: its name, cursor mode, transaction group,
 * engine file number, dictionary and data objects. Native calls reach the session through
 * DataFolder, which turns the folder's Handle into a raw pointer. The two-argument Open passes 0
 * and true to a wider overload. Close asks the engine to close the file and resets state only on
 * native success.
 */
using System;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed partial class XioDataFile : IVirtualDataFile {
        public XioDataFile(IVirtualDataFolder df) {
            m_df = df;
            m_filename = string.Empty;
            m_mode = CursorMode.Invalid;
            // -1 stands for no transaction group and 0 for no open file; a successful Close
            // restores both values.
            m_tgn = -1;
            m_fileNum = 0;
            m_dict = null;
            m_data = null;
        }

        // Class properties
        private unsafe void* DataFolder {
            // Reads the handle again on every access, so it always reflects the folder's current
            // session.
            get {
                IntPtr handle = m_df.Handle;
                return handle.ToPointer();
            }
        }

        public string FileName {
            get {
                return m_filename;
            }
        }

        public CursorMode Mode {
            get {
                return m_mode;
            }
        }

        public int TransactionGroup {
            get {
                return m_tgn;
            }
        }

        public int FileNum {
            get {
                return m_fileNum;
            }
        }

        public IVirtualDictionary Dictionary {
            get {
                return m_dict;
            }
        }

        public IVirtualData Data {
            get {
                return m_data;
            }
        }

        public void Open(string filename, CursorMode mode) {
            // Call the more inclusive subroutine.
            Open(filename, 0, mode, true);
        }

        public unsafe void Close() {
            // Avoid duplicate calls
            if (m_fileNum != 0) {
                // Close does nothing while m_fileNum is 0, so repeated calls after a successful
                // close are harmless; the number is narrowed to short for the native call.
                int status = Module.CloseFile(DataFolder, (short) m_fileNum);

                // Only release the file number if we were successful in closing the file.  We'll
                // allow unsuccessful close operations to be tried multiple times.
                if (Module.IsNativeSuccess(status)) {
                    m_dict = null;
                    m_data = null;
                    m_filename = string.Empty;
                    m_tgn = -1;
                    m_mode = CursorMode.Invalid;
                    m_fileNum = 0;
                }

                // Need the error checking, too
                Module.CheckStatus(status, 0, false);
            }
        }

        // Class fields
        private IVirtualDataFolder m_df;
        private string m_filename;
        private CursorMode m_mode;
        private int m_tgn;
        private int m_fileNum;
        private IVirtualDictionary m_dict;
        private IVirtualData m_data;
    }
}
