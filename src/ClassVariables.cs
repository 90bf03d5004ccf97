/*
 * Reads the "DefaultConnection" entry from the application configuration every time the property
 * is read.
 */
using System.Configuration;

namespace PruebaTecnica
{
    public class ClassVariables
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString; }
        }
    }
}
