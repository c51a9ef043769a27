using System;
using System.IO;
using Sage.Data.Pervasive.Transactional;
using tsDataInterfaces;
using Xunit;

// The engine stand-in keeps one state for the process: transaction groups and locks.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    // The caller's connection: the transaction group its files were opened in.
    class Connection : IDataConnection
    {
        public int TransactionGroup { get; set; }
    }

    static class Data
    {
        // Key k orders by field k. By name: Adams, Baker, Clark, Davis; by QTY: Adams, Davis,
        // Baker, Clark.
        public static readonly string[] Items =
        {
            "NAME:0|QTY:1|ACTIVE:2|DUE:3|AT:4|LIMIT:1",
            "Baker|2.9|1|2024-03-05|10:30:00.00|3",
            "Adams|2.1|0|2024-02-28|09:15:30.50|2",
            "Clark|7|1|2025-01-01|23:59:59.99|5",
            "Davis|2.1|0|2023-12-31|08:00:00.00|3",
        };

        // Writes a data file into a folder of its own and returns its path.
        public static string Write(params string[] lines)
        {
            string folder = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "items.dat");
            File.WriteAllLines(path, lines);
            return path;
        }

        public static unsafe string Name(IVirtualRecord record)
        {
            x_value_def value;
            ((IRawDataAccess) record).GetRawField(0, &value);
            return new string(value.alpha);
        }

        public static string Names(IVirtualRecord record, Func<bool> fetch)
        {
            string names = "";
            while (fetch())
            {
                names += (names.Length > 0 ? " " : "") + Name(record);
            }
            return names;
        }

        public static TsioDataFile OpenTsio(string path, int group = 0)
        {
            TsioDataFile file = new TsioDataFile(null);
            file.Open(path, group, CursorMode.ReadWrite, true);
            return file;
        }
    }
}
