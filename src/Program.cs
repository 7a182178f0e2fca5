/*
 * Asks the user to close DDApp, then reads the lowest COBId from working.accdb in the configured
 * folder. It searches that folder for a file whose path contains that ID. If one is found, COBId
 * in COBInfo is overwritten with a new GUID; otherwise nothing is changed.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace ConsoleApp1
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Close DDApp and press any key to continue.");
            Console.ReadKey();
            var DBFolder = ConfigurationManager.AppSettings["DBFolder"];
            // DBFolder is concatenated directly, so it must end with a path separator; for
            // example, "C:\db\" gives "C:\db\working.accdb".
            var connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;" + $"Data Source={DBFolder}working.accdb;" + "Persist Security Info=True";

            using (OleDbConnection cn = new OleDbConnection(connectionString))
            {
                cn.Open();
                var query = $"SELECT TOP 1 COBId FROM COBInfo ORDER BY COBId";
                var cm = new OleDbCommand(query, cn);
                // On an empty table, ExecuteScalar returns null and ToString throws.
                var exCOBId = cm.ExecuteScalar().ToString();
                Console.WriteLine($"Current COB ID is {exCOBId}.");
                Console.WriteLine($"Checking for duplicate ...");
                var dbfiles = Directory.GetFiles(DBFolder);

                // GetFiles returns full paths, so this is a substring test on the whole path, and
                // the first match wins.
                var dup = dbfiles.FirstOrDefault(dbFile => dbFile.Contains(exCOBId));
                if (dup != null) 
                {
                    Console.WriteLine($"Duplicate found: {dup}");
                    var guid = System.Guid.NewGuid().ToString();
                    Console.WriteLine($"Replacing the duplicated COB ID with {guid} ...");
                    // There is no WHERE clause, so every COBInfo row gets the same GUID; OleDb
                    // binds the parameter by position.
                    var updateQuery = $"UPDATE COBInfo SET COBId = @newid";
                    var cmUpdate = new OleDbCommand(updateQuery, cn);
                    cmUpdate.Parameters.AddWithValue("@newid", guid);
                    cmUpdate.ExecuteNonQuery();
                    Console.WriteLine($"Duplicate resolved. Please restart DDApp.");
                } 
                else
                {
                    Console.WriteLine($"No duplicate found and process terminated.");
                }

                Console.WriteLine($"Press any key to exit.");
                Console.ReadKey();
            }
        }
    }
}
