/*
 * Plain holder of per-session user data: EsAdmin, UserID, LoginID, Nombre, an optional Rol and
 * Interno.
 */
using System;
using System.Web;

namespace BackendPortal.Models
{
    public class Sesion
    {
        public Boolean EsAdmin { get; set; }
        public String UserID { get; set; }
        public Int32 LoginID { get; set; }
        public String Nombre { get; set; }
        public int? Rol { get; set; }
        public String Interno { get; set; }
    }
}
