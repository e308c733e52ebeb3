/*
 * Runs SQL against a backend chosen by the DataBaseType app setting, MySQL or MSSQL. The
 * constructor puts the configured connection string into one of three connection objects. If a
 * non-DSN MySQL string lands in cxnMySQL, ejecuta, datatableBD and stringValor hand off to private
 * MySqlClient helpers that open a fresh connection for each call. Otherwise they use the shared
 * ODBC or SqlClient connection through abreConexion and cerrarConexion. Each query goes through
 * parametros, which binds values to @p0, @p1 markers, and mensaje keeps the last SQL text or,
 * after a failure in ejecuta or Guarda, the error text.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Odbc;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.Text.RegularExpressions;

/// <summary>
/// Public Class para la interaccion completa de base de datos.
/// Almacen clave, variables, y cadenas de texto, operaciones de creacion y actualizacion
/// de datos en las diferentes modalidades. 
/// </summary>
public class clsBaseDatos
{
    //Declaracion de conexiones a diferentes bases de datos
    DbConnection conexionMySQL = new OdbcConnection();
    /// <summary>
    /// Only its ConnectionString is read in this class. A non-empty value is what switches the
    /// public methods to the MySqlClient helpers, which each build their own connection from it.
    /// </summary>
    MySqlConnection cxnMySQL = new MySqlConnection();
    SqlConnection conexionMSSQL = new SqlConnection();
    //Guardara la cadena de conexion a la base de datos
    public static string cxnBD = "";

    /// <summary>
    /// Filled only by ConexionBD, with the database name reported by the opened connection.
    /// </summary>
    private string sNombreBD;

    //Mensaje de la excepcion
    internal string mensaje;

    /// <summary>
    /// Constructor de la conexion a base de datos
    /// busca la clave DataBaseType en el web.config, verifica el tipo de base
    /// (mysql, mssql)
    /// 
    /// utiliza este codigo para abrir la conexion entre base de datos y aplicacion
    /// connStringMySQL
    /// connStringMSSQL
    /// </summary>
    public clsBaseDatos()
    {
        // Reading AppSettings on a missing key yields null, so ToString throws. A value other than
        // MySQL or MSSQL sets no connection string on this instance.
        switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
        {
            case "MySQL":
                // cxnBD is static, so this overwrites the value seen by every instance.
                cxnBD = System.Configuration.ConfigurationSettings.AppSettings["connStringMySQL"].ToString();
                // A string starting with DSN in any case, e.g. "dsn=x", is taken as an ODBC data
                // source and goes to the ODBC connection; anything else goes to the MySqlClient
                // one. Substring throws if the setting is shorter than three characters.
                if (cxnBD.Substring(0, 3).ToUpper() == "DSN")
                {
                    conexionMySQL.ConnectionString =
                    System.Configuration.ConfigurationSettings.AppSettings["connStringMySQL"].ToString();
                }
                else
                {
                    cxnMySQL.ConnectionString =
                    System.Configuration.ConfigurationSettings.AppSettings["connStringMySQL"].ToString();

                }
                
                break;
            case "MSSQL":
                conexionMSSQL.ConnectionString =
                    System.Configuration.ConfigurationSettings.AppSettings["connStringMSSQL"].ToString();
                cxnBD = conexionMSSQL.ConnectionString;
                break;
        }
    }

    /// <summary>
    /// Replaces conexionMySQL with a new ODBC connection for the given string, then opens it once
    /// to record the database name in sNombreBD and closes it. A failed open is swallowed and
    /// leaves sNombreBD unchanged, but conexionMySQL keeps the new string for later ODBC-path
    /// calls.
    /// </summary>
    public void ConexionBD(string conexion)
    {
        DbProviderFactory fabrica = DbProviderFactories.GetFactory("System.Data.Odbc");
        conexionMySQL = fabrica.CreateConnection();
        conexionMySQL.ConnectionString = conexion;
        try
        {
            conexionMySQL.Open();
            sNombreBD = conexionMySQL.Database;
            conexionMySQL.Close();
        }
        catch (Exception ex)
        {
            conexionMySQL.Close();

        }
    }
    /// <summary>
    /// Test Para verificar la conexion
    /// </summary>
    /// <returns>S= Satisfactorio
    /// N = Fallo en la conecion</returns>
    public string TestConexion()
    {
        // Exercises only the connection abreConexion opens (ODBC or SqlClient by DataBaseType),
        // not the per-call MySqlClient one. Any exception becomes "N".
        try
        {
            abreConexion();
            cerrarConexion();
        }
        catch (Exception ex)
        {
            return "N";
        }
        return "S";
    }
    /// <summary>
    /// Abre la conexion principal
    /// </summary>
    private void abreConexion()
    {
        // Open blocks; the loop then polls State every 500 ms until it reports Open. An
        // unrecognised DataBaseType opens nothing.
        switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
        {
            case "MySQL":
                conexionMySQL.Open();
                while (conexionMySQL.State != ConnectionState.Open)
                {
                    System.Threading.Thread.Sleep(500);
                }
                break;
            case "MSSQL":
                conexionMSSQL.Open();
                while (conexionMSSQL.State != ConnectionState.Open)
                {
                    System.Threading.Thread.Sleep(500);
                }
                break;
        }
    }
    /// <summary>
    /// Cierra la conexion principal
    /// </summary>
    private void cerrarConexion()
    {
        // Same polling as abreConexion, waiting for Closed. ejecuta and stringValor call it from
        // finally, so the shared connection is closed after every call, failed ones included.
        switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
        {
            case "MySQL":
                conexionMySQL.Close();
                while (conexionMySQL.State != ConnectionState.Closed)
                {
                    System.Threading.Thread.Sleep(500);
                }
                break;
            case "MSSQL":
                conexionMSSQL.Close();
                while (conexionMSSQL.State != ConnectionState.Closed)
                {
                    System.Threading.Thread.Sleep(500);
                }
                break;
        }
    }

    //***********************************************************************************
    public bool ejecuta(string cadena, params object[] valores)
    {
        // mensaje holds the SQL text from the start, so after a success it still shows the last
        // statement run.
        mensaje = cadena;
        bool resultado = false;
        // An empty statement returns false without touching any connection.
        if (cadena.Length > 0)
        {
            // A non-empty cxnMySQL string means the constructor took the non-DSN MySQL route, so
            // the statement runs through Guarda on its own connection.
            if (cxnMySQL.ConnectionString.Length > 0)
            {
               resultado = Guarda(cadena, valores);
            }
            else
            {
                DbCommand cmd = null;

                switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
                {
                    case "MySQL":
                        cmd = conexionMySQL.CreateCommand();
                        break;
                    case "MSSQL":
                        cmd = conexionMSSQL.CreateCommand();
                        break;
                }

                // CommandText must be set before parametros, which scans it for @pN markers and,
                // for ODBC, rewrites them to ?.
                cmd.CommandText = cadena;
                parametros(cmd, valores);
                try
                {
                    // Opening inside the try makes a connection failure return false, with the
                    // error in mensaje, instead of throwing.
                    abreConexion();
                    cmd.ExecuteNonQuery();
                    resultado = true;

                }//FIN try

                catch (Exception ex)
                {
                    // Produces "message --- inner --- SQL". A null InnerException concatenates as
                    // an empty string.
                    mensaje = ex.Message + " --- " + ex.InnerException + " --- " + cadena;
                    resultado = false;
                }
                finally
                {
                    cerrarConexion();
                }
            }//FIN if

        }//FIN if
        return resultado;
    }//FIN ejecuta
    //************************************************************************************
    public DataTable datatableBD(string sentencia, params object[] valores)
    {
        DataTable lector;
        // Routes like ejecuta, but mensaje is set to the SQL only on the shared-connection branch.
        if (cxnMySQL.ConnectionString.Length > 0)
        {
            lector = DatosDataTableMysql(sentencia, valores);
        }
        else
        {
            mensaje = sentencia;

            DbDataAdapter dataAdapter;
            // Builds the provider invariant name, "System.Data.Odbc" for MySQL or
            // "System.Data.SqlClient" for MSSQL, so the factory creates matching command and
            // adapter types.
            string proveedor = "System.Data.";
            switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
            {
                case "MySQL":
                    proveedor = proveedor + "Odbc";
                    break;
                case "MSSQL":
                    proveedor = proveedor + "SqlClient";
                    break;
            }
            DbProviderFactory fabrica = DbProviderFactories.GetFactory(proveedor);
            DbCommand cmd = fabrica.CreateCommand();

            cmd.CommandText = sentencia;
            parametros(cmd, valores);

            // Factory-made commands have no connection, so it is attached here before the adapter
            // runs.
            switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
            {
                case "MySQL":
                    cmd.Connection = conexionMySQL;
                    break;
                case "MSSQL":
                    cmd.Connection = conexionMSSQL;
                    break;

            }

            dataAdapter = fabrica.CreateDataAdapter();
            dataAdapter.SelectCommand = cmd;
            lector = new DataTable();
            // Fill opens the shared connection if it is closed and closes it again afterwards.
            // There is no catch, so query errors reach the caller, unlike in ejecuta and
            // stringValor.
            dataAdapter.Fill(lector);
        }
        return lector;
    }
    //************************************************************************************
    public string stringValor(string sentencia, params object[] valores)
    {
        string resultado = "";
        if (cxnMySQL.ConnectionString.Length > 0)
        {
            resultado = stringMy(sentencia, valores);
        }
        else
        {
            mensaje = sentencia;

            DbCommand cmd = null;

            switch (System.Configuration.ConfigurationSettings.AppSettings["DataBaseType"].ToString())
            {
                case "MySQL":
                    cmd = conexionMySQL.CreateCommand();
                    break;
                case "MSSQL":
                    cmd = conexionMSSQL.CreateCommand();
                    break;
            }

            cmd.CommandText = sentencia;
            parametros(cmd, valores);

            DbDataReader lector;

            try
            {
                abreConexion();
                lector = cmd.ExecuteReader();
                // Keeps only the first column of the last row read. Rows 5 and 7 give "7", and a
                // DBNull value gives "".
                while (lector.Read())
                {
                    resultado = lector.GetValue(0).ToString();
                }

            }//FIN try
            catch (Exception exc)
            {
                // An error returns "", the same as a query with no rows.
                resultado = "";
            }
            finally
            {
                cerrarConexion();
            }

        }//FIN if


        return resultado;
    }//FIN stringValor

    //***********************************************************************************

    //***********************************************************************************
    private DataTable DatosDataTableMysql(string sentencia, object[] valores)
    {
        // Opens a new MySqlClient connection from cxnMySQL's string, loads the whole reader into a
        // DataTable and closes it. The using block disposes the connection even when a step
        // throws, and the catch rethrows, so errors reach datatableBD's caller.
        DataTable dts = new DataTable();
        try
        {
            using (MySqlConnection conn = new MySqlConnection(cxnMySQL.ConnectionString))
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    while (conn.State != ConnectionState.Open)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                MySqlCommand cmd = new MySqlCommand(sentencia, conn);
                parametros(cmd, valores);
                cmd.CommandType = CommandType.Text;
                // A timeout of 0 lets the command wait without limit.
                cmd.CommandTimeout = 0;

                MySqlDataReader dr = cmd.ExecuteReader();

                dts.Load(dr);

                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    while (conn.State != ConnectionState.Closed)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }


                conn.Dispose();
            }
        }
        catch (Exception ex)
        {
            throw;
        }
        return (dts);
    }
    //***********************************************************************************
    private string stringMy(string sentencia, object[] valores)
    {

        // Same connection handling as DatosDataTableMysql, but returns the first column of the
        // last row. Exceptions are swallowed, so a failure returns "" or the value read before the
        // error.
        string lector = "";
        try
        {
            using (MySqlConnection conn = new MySqlConnection(cxnMySQL.ConnectionString))
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    while (conn.State != ConnectionState.Open)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                MySqlCommand cmd = new MySqlCommand(sentencia, conn);
                parametros(cmd, valores);
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = 0;

                MySqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    lector=dr.GetValue(0).ToString();
                }
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    while (conn.State != ConnectionState.Closed)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }


                conn.Dispose();
            }
        }
        catch (Exception ex)
        {
        }
        return (lector);
    }
    //***********************************************************************************
    private bool Guarda(string sentencia, object[] valores)
    {
        // Returns true whenever no exception occurs. ExecuteReader is used rather than
        // ExecuteNonQuery, so the affected row count is not looked at, and the command keeps the
        // default timeout.
        bool resul = false;
        try
        {
            using (MySqlConnection conn = new MySqlConnection(cxnMySQL.ConnectionString))
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                    while (conn.State != ConnectionState.Open)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                MySqlCommand cmd = new MySqlCommand(sentencia, conn);
                parametros(cmd, valores);
                cmd.CommandType = CommandType.Text;

                MySqlDataReader dr = cmd.ExecuteReader();
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    while (conn.State != ConnectionState.Closed)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                // ClearPool drops the pooled connections for this connection string, so the next
                // call opens a new physical connection.
                MySqlConnection.ClearPool(conn);
            }

            resul = true;
        }
        catch (Exception ex)
        {
            mensaje = ex.Message + " --- " + ex.InnerException + " --- " + sentencia;
            resul = false;

        }
        return (resul);

    }
    //***********************************************************************************
    /// <summary>
    /// Agrega los valores como parametros @p0, @p1, ... de la sentencia del comando;
    /// en ODBC los marcadores son ? y los valores van en el orden en que aparecen
    /// </summary>
    private static void parametros(DbCommand cmd, object[] valores)
    {
        // ODBC binds by position with ? placeholders, so it is handled by marker order;
        // MySqlCommand and SqlCommand bind by name.
        bool odbc = cmd is OdbcCommand;
        MatchCollection marcas = Regex.Matches(cmd.CommandText, @"@p(\d+)");
        // Named providers get one parameter per value, @p0 to @pN-1; ODBC gets one per marker in
        // the text. With "a=@p1 AND b=@p0 OR c=@p1" and {x, y}, ODBC binds y, x, y, while a named
        // provider binds @p0=x, @p1=y.
        for (int i = 0; i < (odbc ? marcas.Count : valores.Length); i++)
        {
            DbParameter parametro = cmd.CreateParameter();
            parametro.ParameterName = "@p" + i;
            // A null value is sent as an empty string. An ODBC marker number at or past the end of
            // valores throws IndexOutOfRangeException.
            parametro.Value = valores[odbc ? int.Parse(marcas[i].Groups[1].Value) : i] ?? "";
            cmd.Parameters.Add(parametro);
        }
        if (odbc)
        {
            // Rewriting comes after binding because the marker numbers had to be read from the
            // original text.
            cmd.CommandText = Regex.Replace(cmd.CommandText, @"@p\d+", "?");
        }
    }
}//FIN clsBaseDatos
