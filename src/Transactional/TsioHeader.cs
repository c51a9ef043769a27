using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    /// <summary>
    /// Header cursor over the tsio calls; it holds no folder handle, so all addressing goes by file
    /// and header number.
    /// </summary>
    public sealed class TsioHeader : IVirtualHeader {
        public TsioHeader(int fileNum, int headNum, IVirtualDictionary dict) {
            m_fileNum = fileNum;
            m_headNum = headNum;
            m_dict = dict;
        }

        /// <summary>
        /// Replaces all three values, so one instance can be reused for another header.
        /// </summary>
        public void Initialize(int fileNum, int headNum, IVirtualDictionary dict) {
            m_fileNum = fileNum;
            m_headNum = headNum;
            m_dict = dict;
        }

        // Throws an exception if a major error is detected; returns true if a duplicate-key error
        // is detected; returns false otherwise.
        private bool HandleError(short status) {
            return Module.CheckTsioStatus(status, 0, false);
        }

        // Class properties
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
        public bool FetchCurrent(bool doLock) {
            // Lock is passed as 1 or 0; the numbers are narrowed to short, so out-of-range values
            // wrap.
            short status = Module.tsio_rd_header((short) m_fileNum, (short) m_headNum, (short) (doLock ? 1 : 0));
            return HandleError(status);
        }

        // Release the record in the cursor.
        public void ReleaseCurrent() {
            short status = Module.tsio_free_header((short) m_fileNum, (short) m_headNum);
            // The duplicate-key flag from the check is discarded; only errors matter on release.
            HandleError(status);
        }

        // Writes the current record.
        public void Update() {
            // Writes the header left on the server by FetchCurrent.
            short status = Module.tsio_wr_header((short) m_fileNum, (short) m_headNum);
            HandleError(status);
        }

        // Class fields
        private int m_fileNum;
        private int m_headNum;
        private IVirtualDictionary m_dict;
    }
}
