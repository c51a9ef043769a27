using System;
using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    // Provides a transactional interface over a database connection.  This method works better
    // if you have actually called Open() on the connection before using this functionality;
    // it doesn't like going straight from a Close() into starting a transaction.
    //
    // Listen - Unlike TS_TX_*, this object WILL NOT close an open transaction at the end of its
    // lifetime.  You MUST commit() or rollback() explicitly.
    public sealed class TsioTransaction : IDataTransaction {
        public TsioTransaction(IDataConnection con) {
            m_con = con;
            // Marked active before validation, so even a rejected construction would have set the
            // flag first.
            m_active = true;

            if (m_con == null) {
                throw new ArgumentException();
            }

            short tgn = (short) m_con.TransactionGroup;
            // Passes false and the group narrowed to short; if the start fails the check throws,
            // so no object is returned.
            short status = Module.tsio_start_transaction(false, tgn);
            Module.CheckTsioStatus(status, 0, false);
            m_active = true;
        }

        //
        // Class properties
        //
        public IDataConnection Connection {
            get {
                return m_con;
            }
        }

        //
        // Member functions
        //
        public void Commit() {
            short tgn = (short) m_con.TransactionGroup;

            // Commit needs a transaction still open on the connection's group; otherwise it throws
            // InvalidOperationException after marking the object inactive.
            if (Module.tsio_is_in_transaction(tgn)) {
                short status = Module.tsio_commit_transaction(false, tgn);
                Module.CheckTsioStatus(status, 0, false);
                m_active = false;
            } else {
                m_active = false;
                throw new InvalidOperationException("May only commit when a transaction is in progress.");
            }
        }

        public void Rollback() {
            short tgn = (short) m_con.TransactionGroup;

            // Same rule as Commit: with no open transaction the object is marked inactive and an
            // exception is thrown.
            if (Module.tsio_is_in_transaction(tgn)) {
                short status = Module.tsio_rollback_transaction(false, tgn);
                Module.CheckTsioStatus(status, 0, false);
                m_active = false;
            } else {
                m_active = false;
                throw new InvalidOperationException("May only rollback when a transaction is in progress.");
            }
        }

        // Class fields
        private IDataConnection m_con;
        private bool m_active;
    }
}
