using System;
using System.Data.SqlClient;

namespace PruebaTecnica
{
    public class ClassConectar : IDisposable
    {
        public SqlConnection connection;

        /// <summary>
        /// Opens the connection on creation; the pages' using blocks close it through Dispose.
        /// </summary>
        public ClassConectar(string cadenaConexion)
        {
            connection = new SqlConnection(cadenaConexion);
            connection.Open();
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
