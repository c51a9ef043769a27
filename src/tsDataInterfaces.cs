namespace tsDataInterfaces {
    // The connection that the library's caller hands to a transaction; its transaction group is the
    // group the caller's files were opened in.
    public interface IDataConnection {
        int TransactionGroup { get; }
    }

    public interface IDataTransaction {
        IDataConnection Connection { get; }
        void Commit();
        void Rollback();
    }

    // The engine's error statuses, by the number the engine returns; UNKNOWN stands for any other.
    public enum tsErrorCodes {
        UNKNOWN = -1,
        END_OF_FILE = 1,
        INVALID_KEY = 2,
        RECORD_LOCKED = 3,
        FILE_NOT_FOUND = 4,
        FILE_NOT_OPEN = 5,
        OUT_OF_ORDER = 6
    }
}
