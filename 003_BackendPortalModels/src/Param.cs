/*
 * Bundles a column name, a variable name, a value and its Type into one serializable object.
 */
using System;
using System.Web;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models
{
    [Serializable]
    public class Param
    {
        public string NombreColumna { get; set; }
        public string Variable { get; set; }
        public object Valor { get; set; }
        public Type Tipo { get; set; }
    }
}
