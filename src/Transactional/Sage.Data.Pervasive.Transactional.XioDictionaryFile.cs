using System;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class XioDictionaryFile : IVirtualDictionaryFile {
        /// <summary>
        /// Same open-state rules as the Xio data file, but there is no transaction group or data
        /// member.
        /// </summary>
        public XioDictionaryFile(IVirtualDataFolder df) {
            m_df = df;
            m_filename = string.Empty;
            m_mode = CursorMode.Invalid;
            m_fileNum = 0;
            m_dict = null;
        }

        // Class properties
        private unsafe void* DataFolder {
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

        public unsafe void Close() {
            // Avoid duplicate calls
            if (m_fileNum != 0) {
                int status = Module.xio_close(DataFolder, (short) m_fileNum);

                // Only release the file number if we were successful in closing the file.  We'll
                // allow unsuccessful close operations to be tried multiple times.
                if (Module.IsSuccessful(status)) {
                    m_dict = null;
                    m_filename = string.Empty;
                    m_mode = CursorMode.Invalid;
                    m_fileNum = 0;
                }

                // Need the error checking, too
                Module.HandleXioError(status, 0, false);
            }
        }

        // Class fields
        private IVirtualDataFolder m_df;
        private string m_filename;
        private CursorMode m_mode;
        private int m_fileNum;
        private IVirtualDictionary m_dict;
    }
}
