/*
 * Reads and maintains job offers through stored procedures, with each call made on a fresh
 * ConnectionFunctions that holds its own parameters. The insert and the update send the same six
 * fields: two dates, plus a Spanish and an English title and description. The update also adds
 * IdOferta. The insert returns the bool that cf.Insert gives, while the other write methods return
 * Update's int.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BackendPortal.Models;
using SQLDBConnection;
using System.Data.Common;
using System.Xml.Serialization;
using System.Collections;
using BackendPortal.Models.DTO;

namespace BackendPortal.DAL
{
    public class OfertaLaboralDAL
    {
        public static IList<OfertaLaboralDTO> GetOfertas()
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            // Takes no filters and maps every returned row into an OfertaLaboralDTO.
            return cf.Select<OfertaLaboralDTO>("SP_Backend_OfertaLaboral_Get");
        }

        public static int HabilitarOferta(int IdOferta, bool Habilitado)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("IdOferta", IdOferta, ParameterDirection.Input);
            // Habilitado is a bool here, unlike the int flags sent by the news DAL classes.
            cf.AddParam("Habilitado", Habilitado, ParameterDirection.Input);
            return cf.Update("SP_Backend_OfertaLaboral_Habilitar");
        }

        public static int EliminarOferta(int IdOferta)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("IdOferta", IdOferta, ParameterDirection.Input);
            // Only the id is sent; what removing an offer involves is left to the procedure.
            return cf.Update("SP_Backend_OfertaLaboral_Baja");

        }

        public static bool InsertOfertaLaboral(OfertaLaboralDTO oferta)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("FechaAlta",oferta.FechaAlta, ParameterDirection.Input);
            cf.AddParam("FechaBaja",oferta.FechaBaja, ParameterDirection.Input);
            cf.AddParam("Titulo_ES",oferta.Titulo_ES, ParameterDirection.Input);
            cf.AddParam("Descripcion_ES",oferta.Descripcion_ES, ParameterDirection.Input);
            cf.AddParam("Titulo_EN",oferta.Titulo_EN, ParameterDirection.Input);
            cf.AddParam("Descripcion_EN",oferta.Descripcion_EN, ParameterDirection.Input);
            // The bool result comes straight from cf.Insert; no id is read back, unlike the news
            // inserts.
            return cf.Insert("SP_Backend_OfertaLaboral_Alta");
        }

        public static OfertaLaboralDTO GetOfertaById(int IdOferta)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("IdOferta", IdOferta, ParameterDirection.Input);
            // Returns the first matching row, or the default value when the id is not found.
            return cf.Select<OfertaLaboralDTO>("SP_Backend_OfertaLaboral_GetById").FirstOrDefault();
        }

        public static int UpdateOfertaLaboral(OfertaLaboralDTO oferta)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            // IdOferta is the only parameter beyond the insert's six, so a change to the fields
            // belongs in both methods.
            cf.AddParam("IdOferta", oferta.IdOferta, ParameterDirection.Input);
            cf.AddParam("FechaAlta",oferta.FechaAlta, ParameterDirection.Input);
            cf.AddParam("FechaBaja",oferta.FechaBaja, ParameterDirection.Input);
            cf.AddParam("Titulo_ES",oferta.Titulo_ES, ParameterDirection.Input);
            cf.AddParam("Descripcion_ES",oferta.Descripcion_ES, ParameterDirection.Input);
            cf.AddParam("Titulo_EN",oferta.Titulo_EN, ParameterDirection.Input);
            cf.AddParam("Descripcion_EN",oferta.Descripcion_EN, ParameterDirection.Input);
            return cf.Update("SP_Backend_OfertaLaboral_Update");
        }

    }
}
