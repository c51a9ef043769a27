// The caller's part: hands the library a connection, reads a data file through a filter, deletes
// a record inside a transaction and rolls it back, then reads the file again through a data folder.
using System;
using System.IO;
using Sage.Data.Pervasive.Transactional;
using tsDataInterfaces;

/// <summary>
/// Carries only the transaction group; Main sets it from the open file so the transaction covers
/// that file.
/// </summary>
class Connection : IDataConnection
{
    public int TransactionGroup { get; set; }
}

static class Program
{
    /// <summary>
    /// The record must also implement IRawDataAccess. Field 0 of this file holds text, read from
    /// the inline alpha bytes, and any other field is printed from the number slot.
    /// </summary>
    static unsafe string Field(IVirtualRecord record, int field)
    {
        x_value_def value;
        ((IRawDataAccess) record).GetRawField(field, &value);
        return field == 0 ? new string(value.alpha) : value.number.ToString();
    }

    static void Print(string step, IVirtualRecord record, Func<bool> fetch)
    {
        Console.WriteLine(step);
        // The first read comes from fetch, so each caller picks where the walk starts; later reads
        // step with FetchNext on key 0 until it returns false.
        for (bool found = fetch(); found; found = record.FetchNext(0, false))
        {
            Console.WriteLine("  {0} {1}", Field(record, 0), Field(record, 1));
        }
    }

    static void Main()
    {
        string folder = Path.Combine(Path.GetTempPath(), "backend-example");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "stock.dat");
        File.WriteAllLines(path, new[] { "ITEM:0|QTY:1", "bolt|120", "nut|40", "washer|75", "screw|8" });

        TsioDataFile file = new TsioDataFile(null);
        file.Open(path, CursorMode.ReadWrite);
        IVirtualRecord record = file.Data.GetRecord(0);
        // Only QTY above 50 passes: bolt 120 and washer 75, while nut 40 and screw 8 are skipped.
        record.AddFilter(new ValueFilter { _fieldNumber = 1, _value = 50, _compareOperator = FilterCompareOperator.GREATERTHAN });
        Print("Tsio, QTY > 50:", record, () => record.FetchNext(0, false));
        // Without this, the filter would also hide nut and screw in the transaction listings
        // below.
        record.ClearFilter();

        // Open without a group puts the file in group 0, and the transaction must use that same
        // group.
        Connection connection = new Connection { TransactionGroup = file.TransactionGroup };
        TsioTransaction transaction = new TsioTransaction(connection);
        // Key 0 orders by name, so the first record is bolt, the one Delete removes.
        record.FetchFirst(0, false);
        Console.WriteLine("Deleting {0} in a transaction", Field(record, 0));
        record.Delete();
        Print("Inside the transaction:", record, () => record.FetchFirst(0, false));
        // Rollback brings bolt back, so the next listing shows all four records again.
        transaction.Rollback();
        Print("After the rollback:", record, () => record.FetchFirst(0, false));
        file.Close();

        // The xio file is named relative to the folder, not by its full path.
        XioDataFile xio = new XioDataFile(new DataFolder(folder, false));
        xio.Open("stock.dat", CursorMode.ReadOnly);
        IVirtualRecord xioRecord = xio.Data.GetRecord(0);
        Print("Xio, through the data folder:", xioRecord, () => xioRecord.FetchFirst(0, false));
        xio.Close();
    }
}
