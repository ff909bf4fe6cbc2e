// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data, which NuGet does not serve: the two
// members that ClaseDAO calls, handing on to Npgsql and PostgreSQL.
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        /// <summary>
        /// The default database is the connection string that the setting defaultDatabase names.
        /// </summary>
        public static Database CreateDatabase()
        {
            return new Database(ConfigurationManager.ConnectionStrings[ConfigurationManager.AppSettings["defaultDatabase"]].ConnectionString);
        }
    }

    public class Database
    {
        private String cadenaconexion;

        internal Database(String unaCadenaConexion)
        {
            cadenaconexion = unaCadenaConexion;
        }

        /// <summary>
        /// Calls the stored procedure with the values as its parameters, in order, and returns the
        /// first column of the first row, or null when there is no row.
        /// </summary>
        public Object ExecuteScalar(String unProcedimiento, params Object[] losValores)
        {
            using (NpgsqlConnection miConexion = new NpgsqlConnection(cadenaconexion))
            using (NpgsqlCommand miComando = new NpgsqlCommand(unProcedimiento, miConexion))
            {
                miComando.CommandType = CommandType.StoredProcedure;
                foreach (Object miValor in losValores)
                {
                    miComando.Parameters.Add(new NpgsqlParameter { Value = miValor });
                }
                miConexion.Open();
                return miComando.ExecuteScalar();
            }
        }
    }
}
