/*
 * Opens and closes a dictionary file within a folder session through the native XIO calls. It
 * exposes the name, mode, engine file number and an XioDictionary tied to the same folder and
 * number. Open builds an xio_open_dict_def from the name and mode, lets the engine fill in the
 * file number, and stores state only once CheckStatus passes. Close resets state only on native
 * success, leaving a failed close open to another attempt.
 */
using System;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class XioDictionaryFile : IVirtualDictionaryFile {
        public XioDictionaryFile(IVirtualDataFolder df) {
            m_df = df;
            m_filename = string.Empty;
            m_mode = CursorMode.Invalid;
            // A file number of 0 means nothing is open; Close tests it to skip the native call.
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

        public unsafe void Open(string filename, CursorMode mode) {
            xio_open_dict_def def;
            Module.CopyToAnsiBuffer(filename, def.file_name, 259);
            def.write_flag = Module.CursorModeToWriteFlag(mode);
            def.lock_flag = Module.CursorModeToLockFlag(mode);
            // Set to 0 before the call; OpenDictionary writes the assigned number into def, read
            // back after the check.
            def.file_num = 0;

            int status = Module.OpenDictionary(DataFolder, &def);
            Module.CheckStatus(status);

            m_filename = filename;
            m_mode = mode;
            m_fileNum = def.file_num;
            // Passes the same folder object, so the dictionary reaches the same session handle as
            // this file.
            m_dict = new XioDictionary(m_df, m_fileNum);
        }

        public unsafe void Close() {
            // Avoid duplicate calls
            if (m_fileNum != 0) {
                int status = Module.CloseFile(DataFolder, (short) m_fileNum);

                // Only release the file number if we were successful in closing the file.  We'll
                // allow unsuccessful close operations to be tried multiple times.
                if (Module.IsNativeSuccess(status)) {
                    m_dict = null;
                    m_filename = string.Empty;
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
        private int m_fileNum;
        private IVirtualDictionary m_dict;
    }
}
