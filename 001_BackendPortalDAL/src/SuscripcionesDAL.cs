/*
 * Backs the subscription and registration listings. Two grid reads return typed DTO lists and two
 * Excel template reads return DataTables, all filtered by the FechaDesde/FechaHasta pair from
 * QSuscripcion or QRegistraciones. A further method deletes a subscription by id. Each method
 * builds its own ConnectionFunctions and runs one stored procedure.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using SQLDBConnection;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BackendPortal.DAL
{
    public static class SuscripcionesDAL
    {
        public static IList<SuscripcionGrillaDTO> LlenarJSONGrilla(QSuscripcion q)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("FechaDesde", q.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", q.FechaHasta, ParameterDirection.Input);
            return CF.Select<SuscripcionGrillaDTO>("SP_Backend_Suscripciones_GetSuscripciones", null);
        }

        /// <summary>
        /// Takes a bare id with no editing user, the same shape as SharesDAL.DeleteById.
        /// </summary>
        public static int DeleteById(int id)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("Id", id, ParameterDirection.Input);
            return CF.Update("SP_Backend_Suscripciones_DeleteById", null);
        }

        /// <summary>
        /// Registrations use their own query type, QRegistraciones, and their own procedures, even
        /// though they sit beside the subscription calls.
        /// </summary>
        public static IList<RegistracionesDTO> LlenarJSONGrillaRegistraciones(QRegistraciones q)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("FechaDesde", q.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", q.FechaHasta, ParameterDirection.Input);
            return CF.Select<RegistracionesDTO>("SP_Backend_Registraciones_GetRegistraciones", null);
        }


        public static DataTable GetExcelRegistracionesTemplate(QRegistraciones q)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("FechaDesde", q.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", q.FechaHasta, ParameterDirection.Input);
            return CF.SelectQuery("SP_Backend_Registraciones_GetExcelRegistracionesTemplate", null);
        }

        /// <summary>
        /// The contacts export takes the same QSuscripcion range as LlenarJSONGrilla, so the grid
        /// and its Excel file can be fed the same filter.
        /// </summary>
        public static DataTable GetExcelContactsTemplate(QSuscripcion q)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("FechaDesde", q.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", q.FechaHasta, ParameterDirection.Input);
            return CF.SelectQuery("SP_Backend_Suscripciones_GetExcelContactsTemplate", null);
        }
    }
}
