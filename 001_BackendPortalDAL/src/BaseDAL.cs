/*
 * Runs a script with caller-described parameters and maps the rows to new T objects.
 */
using BackendPortal.Models;
using SQLDBConnection;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace BackendPortal.DAL
{
    public class BaseDAL
    {
        public static IList<T> GetEntity<T>(string script, IList<Param> iParam) where T : new()
        {
            ConnectionFunctions f = new ConnectionFunctions();

            foreach (var item in iParam)
            {
                // Converts each Valor to Tipo, e.g. "42" to int 42; a failed conversion throws
                // before the script runs.
                f.AddParam(item.Variable, Convert.ChangeType(item.Valor, item.Tipo));
            }

            return f.ExecuteScript<T>(script, null);
        }
    }
}
