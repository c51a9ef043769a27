/*
 * xUnit tests that drive the data folder, data file, dictionary and transaction wrappers against
 * small files written by the Data helper. Most tests follow one path: write a file, open it
 * through the Open helper, take record 0 from the file's data, fetch or change rows, and close.
 * The tests check the handle numbers, key order, locks between transaction groups, header locking,
 * rollback, row-level security and how status codes are mapped to results or exceptions.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Sage.Data.Pervasive.Transactional;
using tsDataInterfaces;
using Xunit;

namespace BackEnd.Tests
{
    public class XioTests
    {
        // Opens the data file through a folder's session, by its name in the folder.
        static XioDataFile Open(string path, DataFolder folder = null, int group = 0)
        {
            // With no folder given, a new one is built on the file's own directory, so each such
            // call gets its own folder and session.
            XioDataFile file = new XioDataFile(folder ?? new DataFolder(Path.GetDirectoryName(path), false));
            // The file is opened by its bare name, relative to the folder, in the given
            // transaction group and in read-write mode.
            file.Open(Path.GetFileName(path), group, CursorMode.ReadWrite, true);
            return file;
        }

        [Fact]
        public void OpensAFolderAndAFileInIt()
        {
            string path = Data.Write(Data.Items);
            DataFolder folder = new DataFolder(Path.GetDirectoryName(path), false);
            Assert.NotEqual(IntPtr.Zero, folder.Handle);
            XioDataFile file = Open(path, folder);
            Assert.True(file.FileNum > 0);
            // An open file reports group 0 by default, and closing it resets FileNum to 0 and
            // TransactionGroup to -1, so those values are checked after Close.
            Assert.Equal(0, file.TransactionGroup);
            file.Close();
            Assert.Equal(0, file.FileNum);
            Assert.Equal(-1, file.TransactionGroup);

            // The file path plus a suffix names no directory, so the folder constructor must fail
            // with FILE_NOT_FOUND.
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => new DataFolder(path + ".missing", false));
            Assert.Equal(tsErrorCodes.FILE_NOT_FOUND, error.GetErrorCode());
        }

        [Fact]
        public void OpensAndClosesADictionaryFile()
        {
            string path = Data.Write(Data.Items);
            XioDictionaryFile dictionary = new XioDictionaryFile(new DataFolder(Path.GetDirectoryName(path), false));
            dictionary.Open(Path.GetFileName(path), CursorMode.ReadOnly);
            Assert.True(dictionary.FileNum > 0);
            Assert.NotNull(dictionary.Dictionary);
            dictionary.Close();
            Assert.Equal(0, dictionary.FileNum);
        }

        [Fact]
        public unsafe void ReadsByKeyAndReadsFieldsBack()
        {
            XioDataFile file = Open(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);

            // With key 1, the first two rows come back as Adams then Davis, while the last row by
            // key 0 is also Davis.
            Assert.True(record.FetchFirst(1, false));
            Assert.Equal("Adams", Data.Name(record));
            Assert.True(record.FetchNext(1, false));
            Assert.Equal("Davis", Data.Name(record));
            Assert.True(record.FetchLast(0, false));
            Assert.Equal("Davis", Data.Name(record));
            Assert.True(record.FetchEQ(1, false));
            Assert.Equal("Adams", Data.Name(record));
            x_value_def value;
            ((IRawDataAccess) record).GetRawField(3, &value);
            Assert.Equal(new short[] { 2024, 2, 28 }, new[] { value.year, value.month, value.day });
            file.Close();
        }

        [Fact]
        public void LocksAgainstAnotherGroup()
        {
            string path = Data.Write(Data.Items);
            TransactionGroup group = new TransactionGroup();
            XioDataFile mine = Open(path);
            // This handle gets a second folder and a new group's number, so its locks compete with
            // those of the first handle.
            XioDataFile theirs = Open(path, null, group.Number);
            IVirtualRecord record = mine.Data.GetRecord(0);
            IVirtualRecord other = theirs.Data.GetRecord(0);

            Assert.True(record.FetchFirst(0, true));
            // A locking fetch on a row held by another group throws RECORD_LOCKED instead of
            // returning false.
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => other.FetchFirst(0, true));
            Assert.Equal(tsErrorCodes.RECORD_LOCKED, error.GetErrorCode());
            Assert.True(record.UnlockAllRecords());
            // Once the first group drops all its locks, the same locking fetch succeeds.
            Assert.True(other.FetchFirst(0, true));
            mine.Close();
            theirs.Close();
            group.Close();
        }

        [Fact]
        public void DeletesTheCurrentRecord()
        {
            XioDataFile file = Open(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);
            Assert.True(record.FetchLast(0, false));
            // Davis is last by key 0, so after deleting it Clark becomes the last row.
            record.Delete();
            Assert.True(record.FetchLast(0, false));
            Assert.Equal("Clark", Data.Name(record));
            file.Close();
        }

        [Fact]
        public void ReadsWritesAndReleasesAHeader()
        {
            XioDataFile file = Open(Data.Write(Data.Items));
            IVirtualHeader header = file.Data.GetHeader(2);
            // Update needs the header to be held first: it throws before a locking FetchCurrent
            // and again after ReleaseCurrent.
            Assert.Throws<TSMarshalDataException>(() => header.Update());
            Assert.True(header.FetchCurrent(true));
            header.Update();
            header.ReleaseCurrent();
            Assert.Throws<TSMarshalDataException>(() => header.Update());
            file.Close();
        }

        [Fact]
        public void RollbackUndoesADelete()
        {
            string path = Data.Write(Data.Items);
            DataFolder folder = new DataFolder(Path.GetDirectoryName(path), false);
            XioDataFile file = Open(path, folder);
            IVirtualRecord record = file.Data.GetRecord(0);

            // The transaction shares the file's group and folder, so the delete below falls within
            // it.
            XioTransaction transaction = new XioTransaction(new Connection { TransactionGroup = file.TransactionGroup }, folder);
            Assert.True(record.FetchFirst(0, false));
            record.Delete();
            Assert.True(record.FetchFirst(0, false));
            Assert.Equal("Baker", Data.Name(record));
            // Rollback restores the deleted Adams row ahead of Baker.
            transaction.Rollback();
            Assert.True(record.FetchFirst(0, false));
            Assert.Equal("Adams", Data.Name(record));
            // A transaction that has been rolled back cannot be committed.
            Assert.Throws<InvalidOperationException>(() => transaction.Commit());
            file.Close();
        }

        [Fact]
        public void RowLevelSecurityNeedsAnOpenFile()
        {
            XioDataFile file = Open(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);
            record.EnableRLS(new ArrayList { 1, 2 });
            record.DisableRLS(null);
            file.Close();

            // The record object outlives Close, but both RLS calls then fail with FILE_NOT_OPEN.
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => record.EnableRLS(new ArrayList { 1 }));
            Assert.Equal(tsErrorCodes.FILE_NOT_OPEN, error.GetErrorCode());
            error = Assert.Throws<TSMarshalDataException>(() => record.DisableRLS(null));
            Assert.Equal(tsErrorCodes.FILE_NOT_OPEN, error.GetErrorCode());
        }

        [Fact]
        public void CheckStatusBands()
        {
            // -98 throws DataException with the engine's last error text.
            string bad = Data.Write("NAME:0|QTY:9", "Adams|1");
            // The field list is malformed, so opening the file fails with the engine's own
            // message.
            DataException failure = Assert.Throws<DataException>(() => Open(bad));
            Assert.Contains("field 1 is not name:type", failure.Message);

            // Any other nonzero status goes to InterpretStatus.
            Assert.True(Module.CheckStatus(0));
            // END_OF_FILE yields false rather than an exception, so an ended scan is an ordinary
            // result.
            Assert.False(Module.CheckStatus((int) tsErrorCodes.END_OF_FILE));
            // The codes just above and below -98 map to UNKNOWN, so they take the
            // TSMarshalDataException path and not the DataException one.
            Assert.Equal(tsErrorCodes.UNKNOWN, Assert.Throws<TSMarshalDataException>(() => Module.CheckStatus(-97)).GetErrorCode());
            Assert.Equal(tsErrorCodes.UNKNOWN, Assert.Throws<TSMarshalDataException>(() => Module.CheckStatus(-100)).GetErrorCode());
        }
    }
}
