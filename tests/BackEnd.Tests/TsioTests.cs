/*
 * Tests the tsio data file through the engine on files that Data writes. It covers opening and
 * closing, keyed reads and field conversion, the status rules of reads and opens, and record and
 * header locks between transaction groups. It also covers deletes, transactions and making and
 * closing transaction groups. The lock tests open the same path twice, once in group 0 and once in
 * a new TransactionGroup, so the engine sees two owners.
 */
using System;
using System.Data;
using System.IO;
using Sage.Data.Pervasive.Transactional;
using tsDataInterfaces;
using Xunit;

namespace BackEnd.Tests
{
    public class TsioTests
    {
        [Fact]
        public void OpensAndClosesDataAndDictionaryFiles()
        {
            string path = Data.Write(Data.Items);
            TsioDataFile file = new TsioDataFile(null);
            file.Open(path, CursorMode.ReadOnly);
            // An open file has a positive number and, opened without a group, is in group 0. After
            // Close the number is 0 and the group -1.
            Assert.True(file.FileNum > 0);
            Assert.Equal(0, file.TransactionGroup);
            Assert.Equal(path, file.FileName);
            Assert.NotNull(file.Data);
            file.Close();
            Assert.Equal(0, file.FileNum);
            Assert.Equal(-1, file.TransactionGroup);

            // The dictionary file opens on the same data path and gets its own number.
            TsioDictionaryFile dictionary = new TsioDictionaryFile(null);
            dictionary.Open(path, CursorMode.ReadOnly);
            Assert.True(dictionary.FileNum > 0);
            Assert.NotNull(dictionary.Dictionary);
            dictionary.Close();
            Assert.Equal(0, dictionary.FileNum);
        }

        [Fact]
        public unsafe void ReadsByKeyAndReadsFieldsBack()
        {
            TsioDataFile file = Data.OpenTsio(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);

            // Key 0 orders by name, so the walk goes Adams, Baker, back to Adams, then last to
            // Davis. FetchNext past Davis gives false.
            Assert.True(record.FetchFirst(0, false));
            Assert.Equal("Adams", Data.Name(record));
            Assert.True(record.FetchNext(0, false));
            Assert.Equal("Baker", Data.Name(record));
            Assert.True(record.FetchPrevious(0, false));
            Assert.Equal("Adams", Data.Name(record));
            Assert.True(record.FetchLast(0, false));
            Assert.Equal("Davis", Data.Name(record));
            Assert.False(record.FetchNext(0, false));

            // Equal, greater and greater-or-equal compare with the key field in the buffer.
            Assert.True(record.FetchEQ(1, false));
            // Key 1 orders by QTY. The buffer still holds Davis at 2.1, so FetchEQ finds the first
            // 2.1, Adams. FetchGT then gives the next larger QTY, Baker 2.9, and FetchCurrent
            // reads Baker again.
            Assert.Equal("Adams", Data.Name(record));
            Assert.True(record.FetchGT(1, false));
            Assert.Equal("Baker", Data.Name(record));
            Assert.True(record.FetchCurrent(1, false));
            Assert.Equal("Baker", Data.Name(record));
            Assert.True(record.FetchDefaults());
            Assert.True(record.FetchGE(0, false));
            Assert.Equal("Adams", Data.Name(record));

            // Every field, read back through the library's own conversion.
            Assert.True(record.FetchNext(0, false));
            object[] values = new object[6];
            for (short field = 0; field < 6; field++)
            {
                xio_fld_def def;
                x_value_def value;
                // tsio_get_fld_def returns 0 on success. GetFieldValue then turns each raw value
                // into its managed type by that definition.
                Assert.Equal(0, Module.tsio_get_fld_def((short) file.FileNum, field, &def, 0));
                ((IRawDataAccess) record).GetRawField(field, &value);
                values[field] = Module.GetFieldValue(new SimpleFieldDefinition(&def), &value);
            }
            // Checkbox 1 comes back as true and the date at midnight. The time is dated
            // 1900-01-01, and LIMIT, a number, comes back as the double 3.0.
            Assert.Equal(new object[] { "Baker", 2.9, true, new DateTime(2024, 3, 5), new DateTime(1900, 1, 1, 10, 30, 0), 3.0 }, values);
            file.Close();
        }

        [Fact]
        public void StatusRulesOfTheReads()
        {
            TsioDataFile file = Data.OpenTsio(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);

            // A key the file lacks throws where the read asks for it, and gives false for FetchEQ.
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => record.FetchFirst(9, false));
            // GetErrorCode gives the engine status as a tsErrorCodes value.
            Assert.Equal(tsErrorCodes.INVALID_KEY, error.GetErrorCode());
            Assert.False(record.FetchEQ(9, false));
            // Reading past either end gives false.
            Assert.True(record.FetchFirst(0, false));
            // From Adams, first by key 0, FetchPrevious finds nothing and returns false rather
            // than throwing.
            Assert.False(record.FetchPrevious(0, false));
            file.Close();
        }

        [Fact]
        public void OpenFailuresThrowByBand()
        {
            string missing = Path.Combine(Path.GetTempPath(), "backend-missing.dat");
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => Data.OpenTsio(missing));
            // A missing file fails with FILE_NOT_FOUND, and the raw status equals that enum's
            // number, 4.
            Assert.Equal(tsErrorCodes.FILE_NOT_FOUND, error.GetErrorCode());
            Assert.Equal((short) tsErrorCodes.FILE_NOT_FOUND, error.GetStatusCode());

            // -98 throws DataException with the engine's abort text.
            string bad = Data.Write("NAME:0|QTY:1", "Adams|1", "Baker");
            DataException failure = Assert.Throws<DataException>(() => Data.OpenTsio(bad));
            Assert.Contains("has 1 values for 2 fields", failure.Message);
        }

        [Fact]
        public void LocksAgainstAnotherGroupUntilUnlocked()
        {
            string path = Data.Write(Data.Items);
            TransactionGroup group = new TransactionGroup();
            // mine opens in group 0 and theirs in the new group, so the two handles belong to
            // different owners.
            TsioDataFile mine = Data.OpenTsio(path);
            TsioDataFile theirs = Data.OpenTsio(path, group.Number);
            IVirtualRecord record = mine.Data.GetRecord(0);
            IVirtualRecord other = theirs.Data.GetRecord(0);

            Assert.True(record.FetchFirst(0, true));
            // A locking read through mine holds Adams, so the locking read through other fails
            // with RECORD_LOCKED. A plain read still succeeds, but LockRecord on that same record
            // throws.
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => other.FetchFirst(0, true));
            Assert.Equal(tsErrorCodes.RECORD_LOCKED, error.GetErrorCode());
            Assert.True(other.FetchFirst(0, false));
            Assert.Throws<TSMarshalDataException>(() => other.LockRecord());

            Assert.True(record.UnlockAllRecords());
            // Once mine unlocks, other can lock, and now the locking read through mine is the one
            // that fails.
            Assert.True(other.LockRecord());
            Assert.Throws<TSMarshalDataException>(() => record.FetchFirst(0, true));
            mine.Close();
            theirs.Close();
            group.Close();
        }

        [Fact]
        public void DeletesTheCurrentRecord()
        {
            TsioDataFile file = Data.OpenTsio(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);
            Assert.True(record.FetchFirst(0, false));
            record.Delete();
            // Delete removed the current record, Adams, so FetchFirst by key 0 now gives Baker.
            Assert.True(record.FetchFirst(0, false));
            Assert.Equal("Baker", Data.Name(record));
            file.Close();
        }

        [Fact]
        public void ReadsWritesAndReleasesAHeader()
        {
            string path = Data.Write(Data.Items);
            TransactionGroup group = new TransactionGroup();
            TsioDataFile mine = Data.OpenTsio(path);
            TsioDataFile theirs = Data.OpenTsio(path, group.Number);
            IVirtualHeader header = mine.Data.GetHeader(1);
            IVirtualHeader other = theirs.Data.GetHeader(1);

            // Update before a locking FetchCurrent is out of order. Once the header is locked,
            // Update works, and the other group's plain read fails with RECORD_LOCKED.
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => header.Update());
            Assert.Equal(tsErrorCodes.OUT_OF_ORDER, error.GetErrorCode());
            Assert.True(header.FetchCurrent(true));
            header.Update();
            error = Assert.Throws<TSMarshalDataException>(() => other.FetchCurrent(false));
            Assert.Equal(tsErrorCodes.RECORD_LOCKED, error.GetErrorCode());
            // After the release, Update is out of order again and the other group can read the
            // header.
            header.ReleaseCurrent();
            Assert.Throws<TSMarshalDataException>(() => header.Update());
            Assert.True(other.FetchCurrent(false));
            mine.Close();
            theirs.Close();
            group.Close();
        }

        [Fact]
        public void RollbackUndoesADeleteAndCommitKeepsIt()
        {
            TsioDataFile file = Data.OpenTsio(Data.Write(Data.Items));
            IVirtualRecord record = file.Data.GetRecord(0);
            // The connection carries the file's group, 0 here, so the transaction covers this
            // file.
            Connection connection = new Connection { TransactionGroup = file.TransactionGroup };

            TsioTransaction transaction = new TsioTransaction(connection);
            Assert.True(record.FetchFirst(0, false));
            record.Delete();
            transaction.Rollback();
            // The rollback brings Adams back and FetchFirst makes it current again. The second
            // transaction deletes Adams, and Commit keeps it gone, so Baker is first.
            Assert.True(record.FetchFirst(0, false));
            Assert.Equal("Adams", Data.Name(record));

            transaction = new TsioTransaction(connection);
            record.Delete();
            transaction.Commit();
            Assert.True(record.FetchFirst(0, false));
            Assert.Equal("Baker", Data.Name(record));
            file.Close();
        }

        [Fact]
        public void CommitAndRollbackNeedAnOpenTransaction()
        {
            TsioTransaction transaction = new TsioTransaction(new Connection());
            // The first Commit ends the transaction, so a later Commit or Rollback throws
            // InvalidOperationException.
            transaction.Commit();
            Assert.Throws<InvalidOperationException>(() => transaction.Commit());
            Assert.Throws<InvalidOperationException>(() => transaction.Rollback());
        }

        [Fact]
        public void MakesAndClosesATransactionGroup()
        {
            string path = Data.Write(Data.Items);
            TransactionGroup group = new TransactionGroup();
            // A new group has a positive number. Close sets it to 0, and opening with the old
            // number then fails with OUT_OF_ORDER.
            Assert.True(group.Number > 0);
            Data.OpenTsio(path, group.Number).Close();
            int number = group.Number;
            group.Close();
            Assert.Equal(0, group.Number);
            TSMarshalDataException error = Assert.Throws<TSMarshalDataException>(() => Data.OpenTsio(path, number));
            Assert.Equal(tsErrorCodes.OUT_OF_ORDER, error.GetErrorCode());
        }
    }
}
