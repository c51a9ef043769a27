using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed partial class TsioDataFile : IVirtualDataFile {
        /// <summary>
        /// The folder argument is not kept; the tsio calls address files by number only.
        /// </summary>
        public TsioDataFile(IVirtualDataFolder df) {
            m_filename = string.Empty;
            m_mode = CursorMode.Invalid;
            m_tgn = -1;
            m_fileNum = 0;
            m_dict = null;
            m_data = null;
        }

        // Class properties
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

        // Class methods
        public void Open(string filename, CursorMode mode) {
            // Call the more inclusive subroutine.
            Open(filename, 0, mode, true);
        }

        public void Close() {
            // Avoid duplicate calls
            if (m_fileNum != 0) {
                short status = Module.tsio_cls_file((short) m_fileNum);

                // Only release the file number if we were successful in closing the file.  We'll
                // allow unsuccessful close operations to be tried multiple times.
                if (status == 0) {
                    m_dict = null;
                    m_data = null;
                    m_filename = string.Empty;
                    m_mode = CursorMode.Invalid;
                    m_tgn = -1;
                    m_fileNum = 0;
                }

                // Need the error checking, too
                Module.CheckTsioStatus(status, 0, false);
            }
        }

        // Class fields
        private string m_filename;
        private CursorMode m_mode;
        private int m_tgn;
        private int m_fileNum;
        private IVirtualDictionary m_dict;
        private IVirtualData m_data;
    }
}
