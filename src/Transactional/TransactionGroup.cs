namespace Sage.Data.Pervasive.Transactional {
    public sealed class TransactionGroup {
        // Makes a new transaction group in the engine.
        public unsafe TransactionGroup() {
            short number = 0;
            short status = Module.CreateTransactionGroup(0, &number, false);
            Module.CheckTsioStatus(status, 0, false);
            m_number = number;
        }

        // Class properties
        public int Number {
            get {
                return m_number;
            }
        }

        // Allows the user to manually close the transaction group.
        public void Close() {
            if (m_number != 0) {
                short status = Module.tsio_remove_transaction_group((short) m_number, false);

                // Check for error, ignoring bad status codes after that.
                Module.CheckTsioStatus(status, 0, false);

                // Clean up in any case.
                m_number = 0;
            }
        }

        // Class fields
        private int m_number;
    }
}
