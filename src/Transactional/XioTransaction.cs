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
    public sealed class XioTransaction : IDataTransaction {
        /// <summary>
        /// The transaction group is narrowed to short; the object counts as active only once the
        /// native start call succeeds.
        /// </summary>
        public unsafe XioTransaction(IDataConnection con, IVirtualDataFolder df) {
            m_con = con;
            m_df = df;
            m_active = false;

            // Both the connection and the folder are required; either one null throws
            // ArgumentException before any native call.
            if (m_con != null && m_df != null) {
                // Cast to Int16 for the XIO call
                short tgn = (short) m_con.TransactionGroup;
                Module.CheckStatus(Module.StartTransaction(DataFolder, tgn), 0, false);
                m_active = true;
            } else {
                throw new ArgumentException();
            }
        }

        //
        // Class properties
        //
        private unsafe void* DataFolder {
            get {
                IntPtr handle = m_df.Handle;
                return handle.ToPointer();
            }
        }

        public IDataConnection Connection {
            get {
                return m_con;
            }
        }

        // Member functions
        public unsafe void Commit() {
            // Cast to Int16 for the XIO call
            short tgn = (short) m_con.TransactionGroup;

            // The check and the commit both use the connection's current group, so changing the
            // group between start and commit aims the call at a different group.
            if (Module.tsio_is_in_transaction(tgn)) {
                Module.CheckStatus(Module.CommitTransaction(DataFolder, tgn), 0, false);
                m_active = false;
            } else {
                // The inactive flag is set before throwing, so a failed check still leaves the
                // object marked inactive.
                m_active = false;
                throw new InvalidOperationException("May only commit when a transaction is in progress.");
            }
        }

        public unsafe void Rollback() {
            // Cast to Int16 for the XIO call
            short tgn = (short) m_con.TransactionGroup;

            if (Module.tsio_is_in_transaction(tgn)) {
                Module.CheckStatus(Module.RollbackTransaction(DataFolder, tgn), 0, false);
                // Set only when the rollback status passes the check; a throw leaves the object
                // marked active.
                m_active = false;
            } else {
                m_active = false;
                throw new InvalidOperationException("May only rollback when a transaction is in progress.");
            }
        }

        // Class fields
        private IDataConnection m_con;
        private IVirtualDataFolder m_df;
        private bool m_active;
    }
}
