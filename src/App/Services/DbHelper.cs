using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace App.Services
{
    /// <summary>
    /// Plain SQL on the program's database (TestCentreContext.DefaultConnection).
    /// </summary>
    internal static class DbHelper
    {
        public static bool TableExists(string table)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = @table",
                new Dictionary<string, object> { ["@table"] = table })) > 0;
        }

        public static bool ColumnExists(string table, string column)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = DATABASE() AND table_name = @table AND column_name = @column",
                new Dictionary<string, object> { ["@table"] = table, ["@column"] = column })) > 0;
        }

        /// <summary>
        /// Runs one or more statements; values go in as parameters (null for none).
        /// </summary>
        public static int ExecuteSql(string sql, Dictionary<string, object> parameters)
        {
            using (MySqlConnection connection = new MySqlConnection(TestCentreContext.DefaultConnection))
            using (MySqlCommand command = Command(sql, parameters, connection))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        private static object Scalar(string sql, Dictionary<string, object> parameters)
        {
            using (MySqlConnection connection = new MySqlConnection(TestCentreContext.DefaultConnection))
            using (MySqlCommand command = Command(sql, parameters, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        private static MySqlCommand Command(string sql, Dictionary<string, object> parameters, MySqlConnection connection)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
            }
            return command;
        }
    }
}
