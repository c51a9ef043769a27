/*
 * Satisfies the transaction interface without doing any work. It only keeps the connection it was
 * given, and Commit and Rollback return at once, so it can stand wherever a transaction object is
 * expected.
 */
using System;
using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class NoOpTransaction : IDataTransaction {
        public NoOpTransaction(IDataConnection con) {
            m_con = con;

            // Check for bad input
            if (m_con == null) {
                // Must supply connection
                throw new ArgumentException("NoOpTransaction requires a connection object.");
            }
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
        }

        /// <summary>
        /// As with Commit, nothing on the connection is touched, so nothing done through it is
        /// undone.
        /// </summary>
        public void Rollback() {
        }

        // Class fields
        private IDataConnection m_con;
    }
}
