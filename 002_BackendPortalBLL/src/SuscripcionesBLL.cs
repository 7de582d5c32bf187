/*
 * Static facade over SuscripcionesDAL serving two lists. Subscriptions are filtered by
 * QSuscripcion and registrations by QRegistraciones, and each can be returned as grid DTOs or an
 * Excel DataTable.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public static class SuscripcionesBLL
    {
        public static IList<SuscripcionGrillaDTO> LlenarJSONGrilla(QSuscripcion q)
        {
            return SuscripcionesDAL.LlenarJSONGrilla(q);
        }
        public static int DeleteById(int id)
        {
            return SuscripcionesDAL.DeleteById(id);
        }
        public static System.Data.DataTable GetExcelContactsTemplate(QSuscripcion q)
        {
            return SuscripcionesDAL.GetExcelContactsTemplate(q);
        }

        /// <summary>
        /// Registrations use their own query type, so a subscription filter cannot be passed here.
        /// </summary>
        public static IList<RegistracionesDTO> LlenarJSONGrillaRegistraciones(QRegistraciones q)
        {
            return SuscripcionesDAL.LlenarJSONGrillaRegistraciones(q);
        }
        public static System.Data.DataTable GetExcelRegistracionesTemplate(QRegistraciones q)
        {
            return SuscripcionesDAL.GetExcelRegistracionesTemplate(q);
        }
    }
}
