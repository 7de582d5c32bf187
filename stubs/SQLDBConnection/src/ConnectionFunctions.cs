// Replacement written for this project for the original SQLDBConnection library (which is not
// available): the same class and only the members the DAL calls, handing on to MySqlConnector
// (MariaDB). It is not the original code; it was written from the DAL's calls.
//
// What the stored procedures must know:
// - Parameters bind by name (case-insensitive, with or without '@'), IN and OUT, in any order.
//   MySqlConnector throws when a procedure declares a parameter that was not passed and drops
//   passed parameters the procedure does not declare, so declare only names the DAL passes.
// - AddParam(..., ParameterDirection.Output) parameters are typed INT; ReturnValue reads the OUT
//   parameter named `RetParam` after the call: declare `OUT RetParam INT`.
// - AddIdentityParam() registers an OUT parameter named `Identity`: procedures the DAL calls after
//   AddIdentityParam declare `OUT Identity INT` and set it (e.g. to LAST_INSERT_ID()).
// - Insert<T>(sp, entity) passes the entity's public readable properties of simple types (numbers,
//   bool, string, DateTime, decimal, enums and their nullables; HttpPostedFileBase and any other
//   type are skipped) by property name, PLUS `OUT RetParam INT`; it returns RetParam (the new id).
//   Update<T>(sp, entity) passes the same properties, without RetParam, and returns affected rows.
// - Update returns the affected rows the server reports for the CALL (the last statement in the
//   procedure; found rows with MySqlConnector's default UseAffectedRows=false). Insert returns true
//   unless the call throws.
// - Select<T> maps columns to properties by [Column(Name=...)] when present, else by property name
//   (case-insensitive); DATETIME values going to string properties become "yyyy-MM-dd" (midnight)
//   or "yyyy-MM-dd HH:mm:ss".
// - Connection string: <connectionStrings> entry "BackendPortal". The command timeout is the
//   connector's default (connection string option "Default Command Timeout", 30 s if absent).
// - Errors surface as MySqlException (from MySqlConnector), not SqlException.

using MySqlConnector;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace SQLDBConnection
{
    /// <summary>
    /// Accumulates parameters and runs stored procedures (or, for ExecuteScript, SQL text) on
    /// MariaDB. Each call opens and closes its own connection, except between
    /// OpenConnectionTransaction and CloseConnection*Transaction, when every call runs on the held
    /// connection and transaction.
    /// </summary>
    public class ConnectionFunctions
    {
        private const string NombreConexion = "BackendPortal";
        private const string NombreRetParam = "RetParam";
        private const string NombreIdentity = "Identity";

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly ConcurrentDictionary<Type, MapaPropiedades> Mapas = new ConcurrentDictionary<Type, MapaPropiedades>();

        private readonly List<MySqlParameter> parametros = new List<MySqlParameter>();
        private readonly Dictionary<string, object> salidas = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private MySqlConnection conexionTx;
        private MySqlTransaction transaccion;

        public ConnectionFunctions()
        {
        }

        #region Parameters

        public void AddParam(string name, object value)
        {
            AddParam(name, value, ParameterDirection.Input);
        }

        public void AddParam(string name, object value, ParameterDirection dir)
        {
            Agregar(parametros, Crear(name, value, dir), true);
        }

        /// <summary>Registers the OUT parameter `Identity` read back through IdentityValue.</summary>
        public void AddIdentityParam()
        {
            AddParam(NombreIdentity, null, ParameterDirection.Output);
        }

        /// <summary>Value of the OUT parameter `Identity` after the last call, as a boxed int (null if none).</summary>
        public object IdentityValue
        {
            get { return LeerSalida(NombreIdentity); }
        }

        /// <summary>Value of the OUT parameter `RetParam` after the last call, as a boxed int (null if none).</summary>
        public object ReturnValue
        {
            get { return LeerSalida(NombreRetParam); }
        }

        public void ClearParamList()
        {
            parametros.Clear();
        }

        #endregion

        #region Queries

        public IList<T> Select<T>(string sp) where T : new()
        {
            return Select<T>(sp, null);
        }

        public IList<T> Select<T>(string sp, IList<DbParameter> extra) where T : new()
        {
            return Ejecutar(sp, CommandType.StoredProcedure, Combinar(extra, null, false), LeerLista<T>);
        }

        public T SelectEscalar<T>(string sp)
        {
            return SelectEscalar<T>(sp, null);
        }

        public T SelectEscalar<T>(string sp, IList<DbParameter> extra)
        {
            object valor = Ejecutar(sp, CommandType.StoredProcedure, Combinar(extra, null, false), c => c.ExecuteScalar());
            return (T)Convertir(valor, typeof(T));
        }

        public DataTable SelectQuery(string sp)
        {
            return SelectQuery(sp, null);
        }

        public DataTable SelectQuery(string sp, IList<DbParameter> extra)
        {
            return Ejecutar(sp, CommandType.StoredProcedure, Combinar(extra, null, false), LeerTabla);
        }

        /// <summary>Runs SQL text (parameters named like "@Col0") and maps the rows like Select.</summary>
        public IList<T> ExecuteScript<T>(string sql, IList<DbParameter> extra) where T : new()
        {
            return Ejecutar(sql, CommandType.Text, Combinar(extra, null, false), LeerLista<T>);
        }

        #endregion

        #region Insert / Update

        public bool Insert(string sp)
        {
            return Insert(sp, null);
        }

        /// <summary>True unless the call throws (a CALL may report 0 affected rows).</summary>
        public bool Insert(string sp, IList<DbParameter> extra)
        {
            Ejecutar(sp, CommandType.StoredProcedure, Combinar(extra, null, false), c => c.ExecuteNonQuery());
            return true;
        }

        /// <summary>
        /// Parameters from the entity's simple properties plus `OUT RetParam INT`; returns RetParam
        /// (the new id), 0 when the procedure leaves it NULL.
        /// </summary>
        public int Insert<T>(string sp, T entity)
        {
            Ejecutar(sp, CommandType.StoredProcedure, Combinar(null, entity, true), c => c.ExecuteNonQuery());
            object id = ReturnValue;
            return id == null ? 0 : (int)id;
        }

        public int Update(string sp)
        {
            return Update(sp, null);
        }

        public int Update(string sp, IList<DbParameter> extra)
        {
            return Ejecutar(sp, CommandType.StoredProcedure, Combinar(extra, null, false), c => c.ExecuteNonQuery());
        }

        /// <summary>Parameters from the entity's simple properties; returns the affected rows.</summary>
        public int Update<T>(string sp, T entity)
        {
            return Ejecutar(sp, CommandType.StoredProcedure, Combinar(null, entity, false), c => c.ExecuteNonQuery());
        }

        #endregion

        #region Transaction

        public void OpenConnectionTransaction()
        {
            if (transaccion != null)
                throw new InvalidOperationException("A transaction is already open on this ConnectionFunctions.");

            conexionTx = new MySqlConnection(CadenaConexion());
            try
            {
                conexionTx.Open();
                transaccion = conexionTx.BeginTransaction();
            }
            catch
            {
                Cerrar();
                throw;
            }
        }

        public bool InsertConTransaccion(string sp)
        {
            RequerirTransaccion();
            return Insert(sp);
        }

        public int UpdateConTransaccion(string sp)
        {
            RequerirTransaccion();
            return Update(sp);
        }

        public void CloseConnectionCommitTransaction()
        {
            try
            {
                if (transaccion != null)
                    transaccion.Commit();
            }
            finally
            {
                Cerrar();
            }
        }

        /// <summary>Rolls back and closes; never throws, so the caller's own exception is what surfaces.</summary>
        public void CloseConnectionRollbackTransaction()
        {
            try
            {
                if (transaccion != null)
                    transaccion.Rollback();
            }
            catch (Exception)
            {
                // The connection may already be broken; closing it discards the transaction anyway.
            }
            finally
            {
                Cerrar();
            }
        }

        private void RequerirTransaccion()
        {
            if (transaccion == null)
                throw new InvalidOperationException("OpenConnectionTransaction must be called first.");
        }

        private void Cerrar()
        {
            if (transaccion != null)
                transaccion.Dispose();
            if (conexionTx != null)
                conexionTx.Dispose();
            transaccion = null;
            conexionTx = null;
        }

        #endregion

        #region Execution

        private static string CadenaConexion()
        {
            // Outside a web host, Mono's System.Web swaps the process's configuration for the web one, which may
            // not see the program's own .config: fall back to reading that file.
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[NombreConexion]
                ?? ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings[NombreConexion];
            if (cs == null || string.IsNullOrWhiteSpace(cs.ConnectionString))
                throw new ConfigurationErrorsException("Connection string '" + NombreConexion + "' is missing from the configuration file.");
            return cs.ConnectionString;
        }

        /// <summary>
        /// Runs one command on the held transaction, or on a connection of its own, and keeps the
        /// values of its OUT parameters for ReturnValue / IdentityValue.
        /// </summary>
        private TR Ejecutar<TR>(string texto, CommandType tipo, List<MySqlParameter> lista, Func<MySqlCommand, TR> accion)
        {
            MySqlConnection con = conexionTx;
            bool propia = con == null;
            if (propia)
            {
                con = new MySqlConnection(CadenaConexion());
                con.Open();
            }

            try
            {
                using (MySqlCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = texto;
                    cmd.CommandType = tipo;
                    cmd.Transaction = transaccion;
                    foreach (MySqlParameter p in lista)
                        cmd.Parameters.Add(p);

                    salidas.Clear();
                    TR resultado = accion(cmd);
                    foreach (MySqlParameter p in cmd.Parameters)
                    {
                        if (p.Direction != ParameterDirection.Input)
                            salidas[Normalizar(p.ParameterName)] = p.Value;
                    }
                    return resultado;
                }
            }
            finally
            {
                if (propia)
                    con.Dispose();
            }
        }

        private object LeerSalida(string nombre)
        {
            object valor;
            if (!salidas.TryGetValue(nombre, out valor) || valor == null || valor is DBNull)
                return null;
            return Convert.ToInt32(valor, Inv);
        }

        /// <summary>Fresh copies of the accumulated parameters, plus the extra list, entity and RetParam.</summary>
        private List<MySqlParameter> Combinar(IList<DbParameter> extra, object entidad, bool conRetParam)
        {
            var lista = new List<MySqlParameter>();
            foreach (MySqlParameter p in parametros)
                lista.Add(p.Clone());

            if (extra != null)
            {
                foreach (DbParameter d in extra)
                {
                    if (d != null)
                        Agregar(lista, Crear(d.ParameterName, d.Value, d.Direction), true);
                }
            }

            if (entidad != null)
            {
                foreach (PropertyInfo prop in entidad.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!prop.CanRead || prop.GetGetMethod() == null || prop.GetIndexParameters().Length > 0 || !EsSimple(prop.PropertyType))
                        continue;
                    // Explicit AddParam values (and a more derived property of the same name) win.
                    Agregar(lista, Crear(prop.Name, prop.GetValue(entidad, null), ParameterDirection.Input), false);
                }
            }

            if (conRetParam)
                Agregar(lista, Crear(NombreRetParam, null, ParameterDirection.Output), true);

            return lista;
        }

        private static MySqlParameter Crear(string nombre, object valor, ParameterDirection dir)
        {
            var p = new MySqlParameter { ParameterName = "@" + Normalizar(nombre), Direction = dir };
            if (dir != ParameterDirection.Input)
                p.MySqlDbType = MySqlDbType.Int32;
            if (dir != ParameterDirection.Output && dir != ParameterDirection.ReturnValue)
                p.Value = valor ?? DBNull.Value;
            return p;
        }

        /// <summary>Adds the parameter; one already there with the same name is replaced or kept.</summary>
        private static void Agregar(List<MySqlParameter> lista, MySqlParameter p, bool reemplazar)
        {
            string nombre = Normalizar(p.ParameterName);
            int i = lista.FindIndex(x => string.Equals(Normalizar(x.ParameterName), nombre, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                lista.Add(p);
            else if (reemplazar)
                lista[i] = p;
        }

        private static string Normalizar(string nombre)
        {
            return (nombre ?? string.Empty).Trim().TrimStart('@', '?');
        }

        private static bool EsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return (t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr)) || t.IsEnum
                || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);
        }

        #endregion

        #region Mapping

        private static IList<T> LeerLista<T>(MySqlCommand cmd) where T : new()
        {
            var lista = new List<T>();
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                MapaPropiedades mapa = Mapas.GetOrAdd(typeof(T), t => new MapaPropiedades(t));
                var destinos = new PropertyInfo[dr.FieldCount];
                for (int i = 0; i < dr.FieldCount; i++)
                    destinos[i] = mapa.Buscar(dr.GetName(i));

                while (dr.Read())
                {
                    T item = new T();
                    for (int i = 0; i < destinos.Length; i++)
                    {
                        PropertyInfo prop = destinos[i];
                        if (prop == null)
                            continue;
                        object valor = dr.IsDBNull(i) ? null : dr.GetValue(i);
                        try
                        {
                            prop.SetValue(item, Convertir(valor, prop.PropertyType), null);
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidCastException(string.Format("Column '{0}' ({1}) cannot be assigned to {2}.{3} ({4}): {5}",
                                dr.GetName(i), valor == null ? "NULL" : valor.GetType().Name, typeof(T).Name, prop.Name, prop.PropertyType.Name, ex.Message), ex);
                        }
                    }
                    lista.Add(item);
                }
            }
            return lista;
        }

        private static DataTable LeerTabla(MySqlCommand cmd)
        {
            var tabla = new DataTable();
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    string nombre = string.IsNullOrEmpty(dr.GetName(i)) ? "Column" + (i + 1) : dr.GetName(i);
                    string unico = nombre;
                    for (int n = 1; tabla.Columns.Contains(unico); n++)
                        unico = nombre + n;
                    tabla.Columns.Add(unico, dr.GetFieldType(i) ?? typeof(object));
                }

                var valores = new object[dr.FieldCount];
                while (dr.Read())
                {
                    dr.GetValues(valores);
                    tabla.Rows.Add(valores);
                }
            }
            return tabla;
        }

        /// <summary>Converts a database value to the target type; NULL becomes the type's default.</summary>
        private static object Convertir(object v, Type destino)
        {
            Type t = Nullable.GetUnderlyingType(destino) ?? destino;
            if (v == null || v is DBNull)
                return destino.IsValueType && t == destino ? Activator.CreateInstance(destino) : null;
            if (t == typeof(object) || t.IsInstanceOfType(v))
                return v;

            string s = v as string;
            if (t == typeof(string))
            {
                if (v is DateTime)
                {
                    var d = (DateTime)v;
                    return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", Inv);
                }
                if (v is byte[])
                    return Encoding.UTF8.GetString((byte[])v);
                return Convert.ToString(v, Inv);
            }
            if (t == typeof(bool))
            {
                bool b;
                if (s != null)
                    return bool.TryParse(s.Trim(), out b) ? b : decimal.Parse(s.Trim(), Inv) != 0m;
                return Convert.ToDecimal(v, Inv) != 0m;
            }
            if (t.IsEnum)
            {
                if (s != null)
                    return Enum.Parse(t, s.Trim(), true);
                return Enum.ToObject(t, Convert.ChangeType(v, Enum.GetUnderlyingType(t), Inv));
            }
            if (t == typeof(DateTime))
            {
                if (s != null)
                    return DateTime.Parse(s, Inv);
                if (v is MySqlDateTime)
                    return ((MySqlDateTime)v).GetDateTime();
            }
            if (t == typeof(Guid))
                return v is byte[] ? new Guid((byte[])v) : Guid.Parse(Convert.ToString(v, Inv));
            if (t == typeof(TimeSpan) && s != null)
                return TimeSpan.Parse(s, Inv);
            return Convert.ChangeType(v, t, Inv);
        }

        /// <summary>Column name → property: [Column(Name)] when present, else the property name.</summary>
        private sealed class MapaPropiedades
        {
            private readonly Dictionary<string, PropertyInfo> porColumna = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            // Attributed properties by their own name, used only when no [Column] name matches.
            private readonly Dictionary<string, PropertyInfo> porNombre = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

            public MapaPropiedades(Type tipo)
            {
                foreach (PropertyInfo prop in tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (prop.GetIndexParameters().Length > 0 || prop.GetSetMethod(true) == null)
                        continue;
                    var col = (ColumnAttribute)Attribute.GetCustomAttribute(prop, typeof(ColumnAttribute), true);
                    if (col != null && !string.IsNullOrEmpty(col.Name))
                    {
                        Poner(porColumna, col.Name, prop);
                        Poner(porNombre, prop.Name, prop);
                    }
                    else
                    {
                        Poner(porColumna, prop.Name, prop);
                    }
                }
            }

            public PropertyInfo Buscar(string columna)
            {
                PropertyInfo prop;
                if (porColumna.TryGetValue(columna, out prop) || porNombre.TryGetValue(columna, out prop))
                    return prop;
                return null;
            }

            // A property hidden with `new` in a derived class appears twice: keep the derived one.
            private static void Poner(Dictionary<string, PropertyInfo> d, string clave, PropertyInfo prop)
            {
                PropertyInfo previa;
                if (d.TryGetValue(clave, out previa) && !prop.DeclaringType.IsSubclassOf(previa.DeclaringType))
                    return;
                d[clave] = prop;
            }
        }

        #endregion
    }
}
