using BackendPortal.DAL;
using BackendPortal.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Data.Linq.Mapping;

namespace BackendPortal.BLL
{
    /// <summary>
    /// Builds a SELECT from the LINQ to SQL mapping of TOrigen and fills TDestino through BaseDAL.
    /// A null condition means no WHERE clause. A null selection means every mapped column. A null
    /// alias means no renaming.
    /// </summary>
    public class BaseBLL
    {
        #region METODOS GETSENTITY (SOBRECARGA)
        public static IList<TDestino> GetEntity<TOrigen, TDestino>() where TOrigen : new()
                                                                     where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>();
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Expression<Func<TOrigen, object>> condiciones) where TOrigen : new()
                                                                                                                 where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>(condiciones);
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Expression<Func<TOrigen, object>> condiciones, Selection<TOrigen> seleccion)
                                                                                                                                 where TOrigen : new()
                                                                                                                                 where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>(condiciones, seleccion);
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Expression<Func<TOrigen, object>> condiciones, Selection<TOrigen> seleccion,
                                                                            Alias<TOrigen, TDestino> alias) where TOrigen : new()
                                                                                            where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>(condiciones, seleccion, alias);
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Expression<Func<TOrigen, object>> condiciones, Alias<TOrigen, TDestino> alias)
                                                                            where TOrigen : new()
                                                                            where TDestino : new()
        {
            // Selection is null here, so every [Column] property of TOrigen is selected.
            return ObtenerEntidad<TOrigen, TDestino>(condiciones, null, alias);
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Selection<TOrigen> seleccion) where TOrigen : new()
                                                                                                 where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>(null, seleccion, null);
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Selection<TOrigen> seleccion, Alias<TOrigen, TDestino> alias) where TOrigen : new()
                                                                                                 where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>(null, seleccion, alias);
        }

        public static IList<TDestino> GetEntity<TOrigen, TDestino>(Alias<TOrigen, TDestino> alias) where TOrigen : new()
                                                                                                    where TDestino : new()
        {
            return ObtenerEntidad<TOrigen, TDestino>(null, null, alias);
        }
        #endregion

        #region METODOS PRIVADOS
        /// <summary>
        /// Obtener datos de la entidad.
        /// </summary>
        /// <returns>Listado de entidades.</returns>
        private static IList<TDestino> ObtenerEntidad<TOrigen, TDestino>(Expression<Func<TOrigen, Object>> condiciones = null,
                                                                            Selection<TOrigen> seleccion = null,
                                                                            Alias<TOrigen, TDestino> iAlias = null) where TOrigen : new()
                                                                                                    where TDestino : new()
        {
            // An instance is created only to read attributes, which is why TOrigen needs new();
            // TDestino needs it for BaseDAL.GetEntity.
            TOrigen entity = new TOrigen();
            string select = "Select ";
            string listadoColumnas = string.Empty;
            string where = string.Empty;

            // The table name comes from [Table(Name=...)] on TOrigen. It is placed into the SQL
            // text as is.
            TableAttribute tabla = entity.GetType()
               .GetCustomAttributes()
               .Where(a => a is TableAttribute)
               .FirstOrDefault() as TableAttribute;

            // Condition values are collected here as parameters, never inlined into the SQL text.
            IList<Param> iPar = new List<Param>();

            if (seleccion != null)
            {
                listadoColumnas = ObtenerSeleccion(seleccion, iAlias);
            }
            else
            {
                listadoColumnas = ObtenerSeleccion(iAlias);
            }

            if (condiciones != null)
            {
                where = ObtenerCondiciones<TOrigen>(condiciones, ref iPar);
            }

            // Example: "Select Id, Nombre as Titulo from Area WHERE (Id = @Id0 AND Activo =
            // @Activo0)". The where string already starts with a space.
            select = select + listadoColumnas + " from " + tabla.Name + where;

            return BaseDAL.GetEntity<TDestino>(select, iPar);
        }

        /// <summary>
        /// Obtener sentencia SELECT.
        /// </summary>
        /// <typeparam name="TOrigen">Tipo del parámetro Origen.</typeparam>
        /// <returns>Cláusula SELECT.</returns>
        private static string ObtenerSeleccion<TOrigen, TDestino>(Alias<TOrigen, TDestino> iAlias = null) where TOrigen : new()
        {
            // Lists every property that has [Column], in the order GetProperties returns them,
            // separated by ", ". Properties without the attribute are skipped.
            TOrigen entity = new TOrigen();
            string resultado = string.Empty;
            string columnDest = string.Empty;
            bool esPrimeraPropiedad = true;
            foreach (PropertyInfo prop in entity.GetType().GetProperties())
            {
                ColumnAttribute atributoColumna = prop.GetCustomAttributes()
                   .Where(atri => atri is ColumnAttribute)
                   .FirstOrDefault() as ColumnAttribute;

                if (atributoColumna != null)
                {
                    // A [Column] without Name maps to the property's own name.
                    string nombreColumna = atributoColumna.Name ?? prop.Name;
                    if (!esPrimeraPropiedad)
                    {
                        resultado += ", ";
                    }

                    resultado += nombreColumna;

                    //BUSCA CUALES SON LAS PROPIEDADES QUE TIENEN ALIAS
                    if (iAlias != null && iAlias.Get().TryGetValue(nombreColumna, out columnDest))
                    {
                        resultado += " as " + columnDest;
                    }

                    esPrimeraPropiedad = false;
                }
            }
            return resultado;
        }

        private static string ObtenerSeleccion<TOrigen, TDestino>(Selection<TOrigen> seleccion, Alias<TOrigen, TDestino> iAlias = null) where TOrigen : new()
        {
            TOrigen entity = new TOrigen();
            string resultado = string.Empty;
            string columnDest = string.Empty;
            bool esPrimeraPropiedad = true;

            // An empty Selection falls back to all mapped columns, the same as passing no
            // selection.
            if (seleccion.Count() > 0)
            {
                // Given columns are used as written, without checking them against the [Column]
                // mappings. They are aliased only when they match an alias key exactly.
                foreach (string columna in seleccion.Get())
                {
                    if (!esPrimeraPropiedad)
                    {
                        resultado += ", ";
                    }

                    resultado += columna;

                    //BUSCA CUALES SON LAS PROPIEDADES QUE TIENEN ALIAS
                    if (iAlias != null && iAlias.Get().TryGetValue(columna, out columnDest))
                    {
                        resultado += " as " + columnDest;
                    }

                    esPrimeraPropiedad = false;
                }
            }else{
                foreach (PropertyInfo prop in entity.GetType().GetProperties())
                {
                    ColumnAttribute atributoColumna = prop.GetCustomAttributes()
                       .Where(atri => atri is ColumnAttribute)
                       .FirstOrDefault() as ColumnAttribute;
                    
                    if (atributoColumna != null)
                    {
                        string nombreColumna = atributoColumna.Name ?? prop.Name;
                        if (!esPrimeraPropiedad)
                        {
                            resultado += ", ";
                        }

                        resultado += nombreColumna;

                        //BUSCA CUALES SON LAS PROPIEDADES QUE TIENEN ALIAS
                        if (iAlias != null && iAlias.Get().TryGetValue(nombreColumna, out columnDest))
                        {
                            resultado += " as " + columnDest;
                        }

                        esPrimeraPropiedad = false;
                    }
                }
            }

                return resultado;
        }

        /// <summary>
        /// Obtener sentencia WHERE
        /// </summary>
        /// <typeparam name="TOrigen">Tipo del parámetro Origen.</typeparam>
        /// <param name="condiciones">Lambda de condiciones.</param>
        /// <returns>Cláusula WHERE</returns>
        private static string ObtenerCondiciones<TOrigen>(Expression<Func<TOrigen, Object>> condiciones, ref IList<Param> iParams) where TOrigen : new()
        {
            TOrigen entity = new TOrigen();
            string resultado = string.Empty;

            TableAttribute tabla = entity.GetType()
               .GetCustomAttributes()
               .Where(a => a is TableAttribute)
               .FirstOrDefault() as TableAttribute;

            // For a Func<T, object> lambda, a bool body is wrapped in a Convert node, so the
            // comparison lies in its Operand. A body that is not such a wrapped comparison, such as
            // a bare bool member, is rejected.
            UnaryExpression unaryExpression = condiciones.Body as UnaryExpression;
            if (unaryExpression == null)
            {
                throw new Exception("Error propiedad");
            }

            BinaryExpression bodyOperand = unaryExpression.Operand as BinaryExpression;
            if (bodyOperand == null)
            {
                throw new Exception("Error propiedad");
            }

            resultado = ProcesarCondiciones(bodyOperand, ref iParams);

            // WHERE is added only when the conditions produced any SQL. An empty result then adds
            // nothing to the query.
            if (resultado != string.Empty)
            {
                resultado = " WHERE " + resultado;
            }

            return resultado;
        }

        /// <summary>
        /// Obtener las condiciones de la sentencia SQL
        /// </summary>
        /// <param name="expr">Expression de la cual se obtendrá la sentencia y los parámetros.</param>
        /// <param name="iPar">Parámetros de la sentencia SQL.</param>
        /// <returns>Sentencia de condiciones SQL con variables a reemplazar.</returns>
        private static string ProcesarCondiciones(BinaryExpression expr, ref IList<Param> iPar)
        {
            string resultado = string.Empty;
            string conector = string.Empty;

            // Only == comparisons become leaf conditions. The left side must be a property with
            // [Column]. The right side is a constant or is evaluated to its value; null becomes
            // IS NULL.
            if (expr.NodeType == ExpressionType.Equal)
            {
                object valor;
                if (expr.Right.NodeType == ExpressionType.Constant)
                {
                    valor = (expr.Right as ConstantExpression).Value;
                }else{
                    // A right side that is not a constant, such as a captured local or field, is
                    // evaluated now to get its current value.
                    valor = GetValue(expr.Right);
                }

                PropertyInfo propiedad = ((expr.Left) as MemberExpression).Member as PropertyInfo;

                ColumnAttribute atributoColumna = propiedad.GetCustomAttributes()
                   .Where(atri => atri is ColumnAttribute)
                   .FirstOrDefault() as ColumnAttribute;
                string nombreColumna = atributoColumna.Name ?? propiedad.Name;

                // NULL never equals a parameter, so it is compared with IS NULL.
                if (valor == null)
                {
                    return nombreColumna + " IS NULL";
                }

                // Validación si viene mas de una condición contra la misma columna
                int CantParametros = iPar.Where(x => x.NombreColumna == nombreColumna).Count();
                
                // Agregar en la lista de parámetros
                Models.Param parametro = new Param();
                parametro.NombreColumna = nombreColumna;
                parametro.Variable = "@" + nombreColumna + CantParametros;
                parametro.Valor = valor;
                // A nullable column binds as its underlying type.
                parametro.Tipo = Nullable.GetUnderlyingType(propiedad.PropertyType) ?? propiedad.PropertyType;
                iPar.Add(parametro);

                resultado = parametro.NombreColumna + " = " + parametro.Variable;
            }
            else
            {
                // AndAlso is joined as AND and OrElse as OR; any other comparison is rejected.
                if (expr.NodeType == ExpressionType.AndAlso)
                {
                    conector = " AND ";
                }
                else if (expr.NodeType == ExpressionType.OrElse)
                {
                    conector = " OR ";
                }
                else
                {
                    throw new Exception("Error propiedad");
                }

                // Each pair is wrapped in parentheses, so the nesting of the lambda is kept: a &&
                // (b || c) becomes "(A AND (B OR C))".
                resultado = "(" + ProcesarCondiciones((expr.Left as BinaryExpression) ,ref iPar) + conector +
                            ProcesarCondiciones((expr.Right as BinaryExpression), ref iPar) + ")";
            }
            return resultado;
        }

        private static object GetValue(Expression member)
        {
            // The expression is boxed and compiled into a lambda with no parameters, which reads
            // the closure value at call time. A compile is paid on every call.
            var objectMember = Expression.Convert(member, typeof(object));
            var getterLambda = Expression.Lambda<Func<object>>(objectMember);
            var getter = getterLambda.Compile();
            return getter();
        }

       
        #endregion

    }
}
