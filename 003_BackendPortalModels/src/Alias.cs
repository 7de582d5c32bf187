/*
 * Records pairs of database column names from two model types, each pair picked with one property
 * lambda per type. Get hands back the collected map. Add finds the member behind each lambda and
 * reads the Name of its Column attribute, not the property name. The source column becomes the key
 * and the destination column the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace BackendPortal.Models
{
    [Serializable]
    public class Alias<TOrigen, TDestino>
    {
        /// <summary>
        /// Keyed by source column name, with the destination column name as value.
        /// </summary>
        Dictionary<string, string> dictionary;
        public Alias()
        {
            dictionary = new Dictionary<string, string>();
        }

        public void Add(Expression<Func<TOrigen, object>> ColumnaOrigen , Expression<Func<TDestino, object>> AliasDestino)
        {
            MemberExpression body = ColumnaOrigen.Body as MemberExpression;
            if (body == null)
            {
                // A value-type property such as int is boxed to object, so the lambda body is a
                // Convert node and the member access sits in its operand.
                UnaryExpression ubody = ColumnaOrigen.Body as UnaryExpression;
                if (ubody != null)
                {
                    body = ubody.Operand as MemberExpression;
                }
                else
                {
                    throw new Exception("Error in lambda expression");
                }
            }

            // Only the first ColumnAttribute on the member is read.
            ColumnAttribute listColumn = body.Member.GetCustomAttributes().Where(a => a is ColumnAttribute).FirstOrDefault() as ColumnAttribute;

            body = AliasDestino.Body as MemberExpression;
            if (body == null)
            {
                UnaryExpression ubody = AliasDestino.Body as UnaryExpression;
                if (ubody != null)
                {
                    body = ubody.Operand as MemberExpression;
                }
                else
                {
                    throw new Exception("Error in lambda expression");
                }
            }

            ColumnAttribute aliasColumn = body.Member.GetCustomAttributes().Where(a => a is ColumnAttribute).FirstOrDefault() as ColumnAttribute;
            // Dictionary.Add throws on a repeated key, so each source column can be mapped to just
            // one destination.
            dictionary.Add(listColumn.Name, aliasColumn.Name);
        }

        /// <summary>
        /// Returns the live dictionary itself, so a caller's changes show in later calls.
        /// </summary>
        public Dictionary<string,string> Get()
        {
            return dictionary;
        }
    }
}
