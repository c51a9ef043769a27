/*
 * Declares the contracts that callers program against. A data file opens by name and mode,
 * optionally in a transaction group. It then hands out a dictionary and an IVirtualData, which
 * gives headers and records by number. A record is read by key through its Fetch methods, which
 * return whether a record was found. A record can also carry value filters and row-level security
 * lists.
 */
using System;
using System.Collections;

namespace Sage.Data.Pervasive.Transactional {
    // Bit 0 set opens without write access; bits 1 and 2 ask for the engine's locks, as
    // Module.CursorModeToWriteFlag and CursorModeToLockFlag read them.
    public enum CursorMode {
        Invalid = -1,
        ReadWrite = 0,
        ReadOnly = 1,
        Locked = 2,
        /// <summary>
        /// Locked and Exclusive are separate bits, so they combine with ReadOnly; ReadOnly | Locked
        /// is 3.
        /// </summary>
        Exclusive = 4
    }

    public interface IVirtualDataFolder {
        IntPtr Handle { get; }
    }

    public interface IVirtualDictionary {
    }

    public interface IVirtualDictionaryFile {
        string FileName { get; }
        CursorMode Mode { get; }
        int FileNum { get; }
        IVirtualDictionary Dictionary { get; }
        void Open(string filename, CursorMode mode);
        void Close();
    }

    public interface IVirtualDataFile {
        string FileName { get; }
        CursorMode Mode { get; }
        int TransactionGroup { get; }
        int FileNum { get; }
        IVirtualDictionary Dictionary { get; }
        IVirtualData Data { get; }
        void Open(string filename, CursorMode mode);
        /// <summary>
        /// The shorter overload chooses the group and lookup itself; the tests see group 0 after
        /// it.
        /// </summary>
        void Open(string filename, int tgn, CursorMode mode, bool standardLookup);
        void Close();
    }

    public interface IVirtualData {
        IVirtualHeader GetHeader(int num);
        IVirtualRecord GetRecord(int num);
    }

    public interface IVirtualHeader {
        int HeaderNum { get; }
        IVirtualDictionary Dictionary { get; }
        bool FetchCurrent(bool doLock);
        void ReleaseCurrent();
        void Update();
    }

    public interface IVirtualRecord {
        int RecordNum { get; }
        IVirtualDictionary Dictionary { get; }
        /// <summary>
        /// keyNum picks the order that records are read in, and doLock asks for the read record to
        /// be locked against other transaction groups.
        /// </summary>
        bool FetchNext(int keyNum, bool doLock);
        bool FetchPrevious(int keyNum, bool doLock);
        bool FetchFirst(int keyNum, bool doLock);
        bool FetchLast(int keyNum, bool doLock);
        bool FetchEQ(int keyNum, bool doLock);
        bool FetchCurrent(int keyNum, bool doLock);
        bool FetchGT(int keyNum, bool doLock);
        bool FetchGE(int keyNum, bool doLock);
        bool FetchDefaults();
        bool LockRecord();
        bool UnlockAllRecords();
        void Clear();
        void Delete();
        void AddFilter(ValueFilter filter);
        void ClearFilter();
        /// <summary>
        /// Both RLS methods take an untyped ArrayList, so what it holds is checked only by the
        /// implementing class.
        /// </summary>
        void EnableRLS(ArrayList listOfFileAndAuthNumbers);
        void DisableRLS(ArrayList listOfFileAndAuthNumbers);
    }
}
