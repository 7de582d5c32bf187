/*
 * Collects, in call order, the database column names of properties picked by lambdas on one model
 * type. Each name is read from the property's Column attribute. Count and Get report the collected
 * list.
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
    public class Selection<TOrigen>
    {
        List<string> sel;
        public Selection()
        {
            sel = new List<string>();
        }

        public void Add(Expression<Func<TOrigen, object>> expr)
        {
            MemberExpression body = expr.Body as MemberExpression;
            if (body == null)
            {
                // A boxed value-type property shows up as a Convert node, so the member is taken
                // from its operand.
                UnaryExpression ubody = expr.Body as UnaryExpression;
                if (ubody != null)
                {
                    body = ubody.Operand as MemberExpression;
                }
                else
                {
                    throw new Exception("Error in lambda expression");
                }
            }

            ColumnAttribute Column = body.Member.GetCustomAttributes().Where(a => a is ColumnAttribute).FirstOrDefault() as ColumnAttribute;
            // Duplicates are kept, so adding a property twice lists its column twice.
            sel.Add(Column.Name);
        }

        public int Count()
        {
            return sel.Count();
        }

        /// <summary>
        /// Returns the live list, so a caller's changes show in later Count and Get calls.
        /// </summary>
        public List<string> Get()
        {
            return sel;
        }

    }
}
