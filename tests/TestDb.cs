/*
 * Rebuilds the test database before each test. The old file is deleted, opening a connection
 * creates a new one, and FinaceMng.sql runs in a single command.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FinaceMng.Tests
{
    /// <summary>A fresh FinaceMng.db beside the test assembly, made from the program's FinaceMng.sql.</summary>
    static class TestDb
    {
        public static void Fresh()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(dir, "FinaceMng.db"));
            using (var conn = new SQLiteConnection("data source=" + Path.Combine(dir, "FinaceMng.db")))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The whole script is one CommandText, and System.Data.SQLite runs its
                    // statements in turn.
                    cmd.CommandText = File.ReadAllText(Path.Combine(dir, "FinaceMng.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
