/*
 * Opens and closes a dictionary file through the tsio calls, and exposes its name, mode, engine
 * file number and a TsioDictionary bound to that number. Open fills an xio_open_dict_def from the
 * file name and cursor mode and lets the engine assign the file number. It records state only
 * after the status check passes. Close clears that state only when the engine reports success, so
 * a failed close can be tried again.
 */
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class TsioDictionaryFile : IVirtualDictionaryFile {
        public TsioDictionaryFile(IVirtualDataFolder df) {
            m_filename = string.Empty;
            m_mode = CursorMode.Invalid;
            // A file number of 0 means no file is open; Close tests it to skip the engine call.
            m_fileNum = 0;
            m_dict = null;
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

        public unsafe void Open(string filename, CursorMode mode) {
            xio_open_dict_def def;
            Module.CopyToAnsiBuffer(filename, def.file_name, 259);
            def.write_flag = Module.CursorModeToWriteFlag(mode);
            def.lock_flag = Module.CursorModeToLockFlag(mode);
            // Starts at zero; the engine writes the assigned number into def, which is read back
            // after the check.
            def.file_num = 0;

            short status = Module.tsio_open_dictionary(&def);
            Module.CheckTsioStatus(status, 0, false);

            // Reached only if CheckTsioStatus did not throw, so a failed open leaves the earlier
            // state in place.
            m_filename = filename;
            m_mode = mode;
            m_fileNum = def.file_num;
            m_dict = new TsioDictionary(m_fileNum);
        }

        public void Close() {
            // Avoid duplicate calls
            if (m_fileNum != 0) {
                short status = Module.tsio_cls_file((short) m_fileNum);

                // Only release the file number if we were successful in closing the file.  We'll
                // allow unsuccessful close operations to be tried multiple times.
                if (status == 0) {
                    m_dict = null;
                    m_filename = string.Empty;
                    m_mode = CursorMode.Invalid;
                    m_fileNum = 0;
                }

                // Need the error checking, too
                Module.CheckTsioStatus(status, 0, false);
            }
        }

        // Class fields
        private string m_filename;
        private CursorMode m_mode;
        private int m_fileNum;
        private IVirtualDictionary m_dict;
    }
}
