/*
 * Static data-access helpers that run SQL against the Usuarios table over the connection held by a
 * ClassConectar, which each caller creates and disposes around a single call. Reads come back as
 * DataTables filled by an adapter, and writes send their values as named parameters. Only the
 * insert and the update check their string inputs. When a check fails, the statement is skipped
 * silently and the caller gets no error or result to test.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System;

namespace PruebaTecnica
{
    public class ClassFunciones
    {
        public static DataTable ConsultarRegistros(ClassConectar conexion)
        {
            string query = "SELECT * FROM Usuarios";
            // The adapter returns every column and row of the table, and Default.aspx binds the
            // result directly to its grid.
            SqlDataAdapter adapter = new SqlDataAdapter(query, conexion.connection);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt;
        }

        public static void InsertarRegistro(ClassConectar conexion, string id, string nombre, string edad, string email)
        {
            // Every existing Id is loaded first so that a duplicate id can be refused here. For
            // example, with ids 1 and 2 stored, an id of "2" skips the insert.
            string verificar = "SELECT Id FROM Usuarios";
            SqlCommand command = new SqlCommand(verificar, conexion.connection);
            SqlDataReader reader = command.ExecuteReader();
            List<int> lista = new List<int>();
            while (reader.Read())
            {
                int num = reader.GetInt32(0);
                lista.Add(num);
            }
            // The reader is closed before the second command runs on the same connection, which
            // cannot otherwise have another open reader.
            reader.Close();

            int idValido;
            int edadValida;
            // All three checks must pass. For example, id "7" with age "x" fails the age parse,
            // and id "abc" fails the first parse, so nothing is written in either case. The parsed
            // numbers are used only for checking, and the original strings are what get sent.
            if (int.TryParse(id, out idValido) && !lista.Contains(idValido) && int.TryParse(edad, out edadValida))
            {
                // No column list is given, so the four values map by position onto the table's
                // columns in this order.
                string query = "INSERT INTO Usuarios VALUES (@id, @nombre, @edad, @email)";
                SqlCommand command2 = new SqlCommand(query, conexion.connection);
                command2.Parameters.AddWithValue("@id", id);
                command2.Parameters.AddWithValue("@nombre", nombre);
                command2.Parameters.AddWithValue("@edad", edad);
                command2.Parameters.AddWithValue("@email", email);
                command2.ExecuteNonQuery();
            }
        }

        public static void ActualizarRegistro(ClassConectar conexion, string id, string nombre, string edad, string email)
        {
            int edadValida;
            // Only the age is checked here. An id that matches no row updates nothing and raises
            // no error.
            if (int.TryParse(edad, out edadValida))
            {
                string query = "UPDATE Usuarios SET nombre = @nombre, edad= @edad, email = @email WHERE id = @id";
                SqlCommand command = new SqlCommand(query, conexion.connection);
                command.Parameters.AddWithValue("@id", id);
                command.Parameters.AddWithValue("@nombre", nombre);
                command.Parameters.AddWithValue("@edad", edad);
                command.Parameters.AddWithValue("@email", email);
                command.ExecuteNonQuery();
            }
        }

        public static void EliminarRegistro(ClassConectar conexion, string id)
        {
            string query = "DELETE FROM Usuarios WHERE id = @id";
            SqlCommand command = new SqlCommand(query, conexion.connection);
            command.Parameters.AddWithValue("@id", id);
            command.ExecuteNonQuery();
        }

        public static DataTable BuscarRegistro(ClassConectar conexion, string id)
        {
            string query = "SELECT * FROM Usuarios WHERE id = @id";
            SqlCommand command = new SqlCommand(query, conexion.connection);
            // A null id goes as NULL, which matches no row; a null value would not be sent at all.
            command.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
            SqlDataAdapter adapter = new SqlDataAdapter(command);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt;
        }
    }
}
