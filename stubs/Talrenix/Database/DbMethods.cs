// Stand-in for the maker's Talrenix.Database library: builders of SQL commands, every value a
// parameter.
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

namespace Talrenix.Database
{
    public static class DbMethods
    {
        /// <summary>CREATE TABLE IF NOT EXISTS; names may carry the '@' of their parameter.</summary>
        public static string GetTableCreator(DatabaseType type, string table, string[] names, string[] types)
        {
            return string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", table, string.Join(", ", names.Select((n, i) => n.TrimStart('@') + " " + types[i])));
        }

        /// <summary>An unopened connection to an existing database file.</summary>
        public static DbConnection GetConnection(DatabaseType type, string path)
        {
            return new SQLiteConnection("FailIfMissing=True;Data Source=" + path);
        }

        /// <summary>One parameter per name, named as given ("@id"); values, when given, in the same order.</summary>
        public static void SetInsertInto(IDbCommand command, string table, string[] paramNames, object[] values)
        {
            command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, string.Join(", ", paramNames.Select(n => n.TrimStart('@'))), string.Join(", ", paramNames));
            for (int i = 0; i < paramNames.Length; i++)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = paramNames[i];
                if (values != null)
                    parameter.Value = values[i];
                command.Parameters.Add(parameter);
            }
        }

        /// <summary>Column/value pairs to set, then the column/value pair of the row to change.</summary>
        public static void SetUpdate(IDbCommand command, string table, params string[] columnValuePairs)
        {
            int where = columnValuePairs.Length - 2;
            var sets = new string[where / 2];
            for (int i = 0; i < where; i += 2)
                sets[i / 2] = columnValuePairs[i] + " = " + AddParameter(command, columnValuePairs[i + 1]);
            command.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2} = {3}", table, string.Join(", ", sets), columnValuePairs[where], AddParameter(command, columnValuePairs[where + 1]));
        }

        public static void SetDelete(IDbCommand command, string table, string column, string value)
        {
            command.CommandText = string.Format("DELETE FROM {0} WHERE {1} = {2}", table, column, AddParameter(command, value));
        }

        public static void SetGet(IDbCommand command, string table, string column, string value)
        {
            command.CommandText = string.Format("SELECT * FROM {0} WHERE {1} = {2}", table, column, AddParameter(command, value));
        }

        private static string AddParameter(IDbCommand command, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + command.Parameters.Count;
            parameter.Value = value;
            command.Parameters.Add(parameter);
            return parameter.ParameterName;
        }
    }
}
