/*
 * Fills the engine's open structure from the arguments and opens the file through the tsio engine.
 * Only after the status check passes does it store the name, mode, group and returned file number
 * and build the dictionary and data objects on that number.
 */
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed partial class TsioDataFile {
        // Opens the file in the given transaction group; the engine hands back its file number.
        public unsafe void Open(string filename, int tgn, CursorMode mode, bool standardLookup) {
            tsio_open_def def;
            // 259 is one less than the 260-byte file_name buffer.
            Module.CopyToAnsiBuffer(filename, def.file_name, 259);
            def.write_flag = Module.CursorModeToWriteFlag(mode);
            def.lock_flag = Module.CursorModeToLockFlag(mode);
            def.trans_group = (short) tgn;
            def.standard_lookup = (short) (standardLookup ? 1 : 0);
            def.file_num = 0;

            short status = Module.tsio_open_file(&def);
            // A failing status throws here, before any member is set, so a failed open leaves the
            // object as it was.
            Module.CheckTsioStatus(status, 0, false);

            m_filename = filename;
            m_mode = mode;
            m_tgn = tgn;
            m_fileNum = def.file_num;
            m_dict = new TsioDictionary(m_fileNum);
            m_data = new TsioData(m_fileNum, m_dict);
        }
    }
}
