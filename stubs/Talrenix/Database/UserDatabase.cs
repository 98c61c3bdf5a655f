// Stand-in for the maker's Talrenix.Database library: a table of users in an SQLite file, read on
// opening and changed inside one transaction until Commit.
using System;
using System.Data;
using System.Data.SQLite;

namespace Talrenix.Database
{
    public abstract class UserDatabase : IDisposable
    {
        protected IDbConnection connection;
        protected IDbTransaction transaction;

        /// <summary>Opens or creates the file and its table, and passes every row to AddUser.</summary>
        protected UserDatabase(string path, string tableName)
        {
            connection = new SQLiteConnection("Data Source=" + path);
            connection.Open();
            string[] names, types;
            CreateTable(out names, out types);
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = DbMethods.GetTableCreator(DatabaseType.SQLite, tableName, names, types);
                command.ExecuteNonQuery();
                command.CommandText = "SELECT * FROM " + tableName;
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        AddUser(values);
                    }
                }
            }
            transaction = connection.BeginTransaction();
        }

        /// <summary>The column names (as parameter names) and types of the table.</summary>
        protected abstract void CreateTable(out string[] paramnames, out string[] paramtypes);

        protected abstract void AddUser(object[] values);

        /// <summary>Writes the changes made so far and goes on in a new transaction.</summary>
        public void Commit()
        {
            transaction.Commit();
            transaction = connection.BeginTransaction();
        }

        public void Dispose()
        {
            transaction.Commit();
            connection.Dispose();
        }
    }
}
