using System.Collections;
using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    /// <summary>
    /// Cursor over one record buffer of an open file; an optional client-side filter is applied on
    /// top of the native next and previous reads.
    /// </summary>
    public sealed class TsioRecord : IRawDataAccess, IVirtualRecord {
        public TsioRecord(int fileNum, int recNum, IVirtualDictionary dict) {
            m_fileNum = fileNum;
            m_recNum = recNum;
            m_dict = dict;
            // The table is created but never read or written in this class.
            m_fields = new Hashtable(4000, 0.1f);
            m_filterManager = new FilterManager();
        }

        /// <summary>
        /// Rebinds file, record and dictionary only; the field table and the filter manager are
        /// kept, so a filter set before rebinding stays in force.
        /// </summary>
        public void Initialize(int fileNum, int recNum, IVirtualDictionary dict) {
            m_fileNum = fileNum;
            m_recNum = recNum;
            m_dict = dict;
        }

        // Throws an exception if a major error is detected; returns true if a duplicate-key error
        // is detected; returns false otherwise.
        private bool HandleError(short status, short dupKey, bool throwExceptionOnInvalidKey) {
            return Module.CheckTsioStatus(status, dupKey, throwExceptionOnInvalidKey);
        }

        private bool HandleError(short status, bool throwExceptionOnInvalidKey) {
            return Module.CheckTsioStatus(status, 0, throwExceptionOnInvalidKey);
        }

        // Class properties
        public int RecordNum {
            get {
                return m_recNum;
            }
        }

        public IVirtualDictionary Dictionary {
            get {
                return m_dict;
            }
        }

        //
        // Record Access Routines
        //
        // All functions return true if the record was successfully fetched or false if no records
        // matched the criterion.  Any error conditions throw an exception.
        public bool FetchNext(int keyNum, bool doLock) {
            // The native layer takes the lock request as 1 or 0, not as a bool.
            short lockFlag = (short) (doLock ? 1 : 0);
            short key = (short) keyNum;
            short status = Module.tsio_rd_next((short) m_fileNum, (short) m_recNum, key, lockFlag);

            // Skip records rejected by the client-side filter
            if (m_filterManager.InUse()) {
                // Each rejected record triggers another native read in the same direction until
                // one passes or the read fails; with a lock request, each skipped record is read
                // with that lock too.
                while (!m_filterManager.EvaluateRecord(this)) {
                    status = Module.tsio_rd_next((short) m_fileNum, (short) m_recNum, key, lockFlag);
                    // A nonzero status ends the scan, such as at the end of the key, and that
                    // status is what gets reported.
                    if (status != 0) {
                        break;
                    }
                }
            }

            // Passing true means an invalid-key status throws rather than returning false.
            return HandleError(status, true);
        }

        public bool FetchPrevious(int keyNum, bool doLock) {
            short lockFlag = (short) (doLock ? 1 : 0);
            short key = (short) keyNum;
            short status = Module.tsio_rd_previous((short) m_fileNum, (short) m_recNum, key, lockFlag);

            // Skip records rejected by the client-side filter
            if (m_filterManager.InUse()) {
                // Mirrors FetchNext: the scan stops on the first accepted record or on the first
                // nonzero status.
                while (!m_filterManager.EvaluateRecord(this)) {
                    status = Module.tsio_rd_previous((short) m_fileNum, (short) m_recNum, key, lockFlag);
                    if (status != 0) {
                        break;
                    }
                }
            }

            return HandleError(status, true);
        }

        public bool FetchFirst(int keyNum, bool doLock) {
            // FetchFirst and FetchLast bypass the client-side filter, so the record they return
            // may not match it.
            short status = Module.tsio_rd_first((short) m_fileNum, (short) m_recNum, (short) keyNum, (short) (doLock ? 1 : 0));
            return HandleError(status, true);
        }

        public bool FetchLast(int keyNum, bool doLock) {
            // Reads the last record by the key, wherever the cursor stands.
            short status = Module.tsio_rd_last((short) m_fileNum, (short) m_recNum, (short) keyNum, (short) (doLock ? 1 : 0));
            return HandleError(status, true);
        }

        public bool FetchEQ(int keyNum, bool doLock) {
            // Here an invalid key does not throw; it is handed to the error check with false so a
            // missing match can be returned instead.
            short status = Module.tsio_rd_record((short) m_fileNum, (short) m_recNum, (short) keyNum, (short) (doLock ? 1 : 0));
            return HandleError(status, false);
        }

        public bool FetchCurrent(int keyNum, bool doLock) {
            short status = Module.tsio_rd_current((short) m_fileNum, (short) m_recNum, (short) keyNum, (short) (doLock ? 1 : 0));
            return HandleError(status, true);
        }

        public bool FetchGT(int keyNum, bool doLock) {
            // The native result is an int and is narrowed to short before the check, so codes
            // beyond the Int16 range wrap.
            int status = Module.tsio_rd_gt((short) m_fileNum, (short) m_recNum, (short) keyNum, (short) (doLock ? 1 : 0));
            return HandleError((short) status, true);
        }

        public bool FetchGE(int keyNum, bool doLock) {
            int status = Module.tsio_rd_ge((short) m_fileNum, (short) m_recNum, (short) keyNum, (short) (doLock ? 1 : 0));
            return HandleError((short) status, true);
        }

        // Fetches a record filled with default values; on a file with a preallocate allocation,
        // this function may return fetched values from an unwritten record.
        public bool FetchDefaults() {
            int status = Module.tsio_init_record((short) m_fileNum, (short) m_recNum);
            return HandleError((short) status, true);
        }

        // Replicator only; lock a record when not currently holding a lock.
        public bool LockRecord() {
            // The result of this call is returned, so the lock outcome reaches the caller.
            int status = Module.tsio_lock_record((short) m_fileNum, (short) m_recNum);
            return HandleError((short) status, true);
        }

        public bool UnlockAllRecords() {
            // The trailing 1 is passed to the native unlock as is.
            int status = Module.tsio_unlock_records((short) m_fileNum, (short) m_recNum, 1);
            return HandleError((short) status, true);
        }

        // Utility functions
        // Clears the data contained in the record.
        public void Clear() {
            // Same native call as FetchDefaults, but the result is discarded and only errors
            // surface.
            short status = Module.tsio_init_record((short) m_fileNum, (short) m_recNum);
            HandleError(status, true);
        }

        // Deletes the current record.
        public void Delete() {
            int status = Module.tsio_del_record((short) m_fileNum, (short) m_recNum);
            HandleError((short) status, true);
        }

        // Reads one field of the record in the buffer.
        public override unsafe void GetRawField(int fieldNumber, x_value_def* valueDef) {
            short fieldType = 0;
            short status = Module.tsio_get_field((short) m_fileNum, (short) m_recNum, (short) fieldNumber, valueDef, &fieldType);
            HandleError(status, true);
        }

        // Adds a client-side filter, with its field's definition from the engine.
        public unsafe void AddFilter(ValueFilter filter) {
            xio_fld_def def;
            short status = Module.tsio_get_fld_def((short) m_fileNum, (short) filter._fieldNumber, &def, 0);
            HandleError(status, true);
            ValueFilterInternal filterInternal = new ValueFilterInternal(filter);
            filterInternal.SetFieldDefinition(new SimpleFieldDefinition(&def));
            m_filterManager.AddFilter(filterInternal);
        }

        // Clears the server-side cursor-based filter
        public void ClearFilter() {
            // The native status is not checked, so a failure here never throws; the client-side
            // filter is cleared afterwards either way.
            Module.tsio_clear_filter((short) m_fileNum, (short) m_recNum);

            if (m_filterManager != null) {
                m_filterManager.ClearFilter();
            }
        }

        /// <summary>
        /// Empty body: enabling and disabling does nothing for this record type.
        /// </summary>
        public void EnableRLS(ArrayList listOfFileAndAuthNumbers) {
        }

        public void DisableRLS(ArrayList listOfFileAndAuthNumbers) {
        }

        // Class fields
        private int m_fileNum;
        private int m_recNum;
        private IVirtualDictionary m_dict;
        private Hashtable m_fields;
        private FilterManager m_filterManager;
    }
}
