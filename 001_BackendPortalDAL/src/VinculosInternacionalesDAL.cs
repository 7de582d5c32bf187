/*
 * Handles international-link records through stored procedures: delete, insert, update, an
 * image-name rewrite, and two reads for a combo and a grid. Insert and update take the acting user
 * as a separate argument rather than from the entity. Both send the same field set, and update
 * adds the id. Insert returns the key read from an identity parameter; the other writes return the
 * int from Update.
 */
using BackendPortal.Models;
using SQLDBConnection;
using BackendPortal.Models.Q;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using BackendPortal.Models.DTO;

namespace BackendPortal.DAL
{
    public class VinculosInternacionalesDAL 
    {
        public static int Eliminar(int id, string usuarioEdicion)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // The delete goes through Update, with the editing user attached to the id.
            oCn.AddParam("id", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", usuarioEdicion, System.Data.ParameterDirection.Input);
            return oCn.Update(@"SP_Backend_VinculosInternacionales_DeleteByID");
        }

        public static int Insertar(VinculosInternacionales vinculosInternacionales, string usuarioAlta)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // Here description_es goes before title_es, unlike the title-first pattern in the
            // other DAL classes. Also, view_order is sent as orden and TipoVinculo as tipovinculo,
            // so renaming a property or a parameter on either side breaks that mapping.
            oCn.AddParam("description_es", vinculosInternacionales.description_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("title_es", vinculosInternacionales.title_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("description_en", vinculosInternacionales.description_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("title_en", vinculosInternacionales.title_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("image", vinculosInternacionales.image, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioAlta", usuarioAlta, System.Data.ParameterDirection.Input);
            oCn.AddParam("tipovinculo", vinculosInternacionales.TipoVinculo, System.Data.ParameterDirection.Input);
            oCn.AddParam("orden", vinculosInternacionales.view_order, System.Data.ParameterDirection.Input);
            // The identity parameter goes after all inputs and before Insert. The unboxing cast
            // throws if IdentityValue is null or is not a boxed int.
            oCn.AddIdentityParam();
            oCn.Insert(@"SP_Backend_VinculosInternacionales_Insert");
            return (int)oCn.IdentityValue;
        }

        public static int Actualizar(VinculosInternacionales vinculosInternacionales, string usuarioEdicion)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // Sends the same parameters as Insertar plus id, with UsuarioEdicion in place of
            // UsuarioAlta.
            oCn.AddParam("id", vinculosInternacionales.id, System.Data.ParameterDirection.Input);
            oCn.AddParam("description_es", vinculosInternacionales.description_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("title_es", vinculosInternacionales.title_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("description_en", vinculosInternacionales.description_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("title_en", vinculosInternacionales.title_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("image", vinculosInternacionales.image, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", usuarioEdicion, System.Data.ParameterDirection.Input);
            oCn.AddParam("tipovinculo", vinculosInternacionales.TipoVinculo, System.Data.ParameterDirection.Input);
            oCn.AddParam("orden", vinculosInternacionales.view_order, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_VinculosInternacionales_Update");
        }

        /// <summary>
        /// Takes a whole entity but sends only its id and image. Every other field on adjunto is
        /// ignored.
        /// </summary>
        public static int NormalizarAdjuntoVinculosInternacionales(VinculosInternacionales adjunto)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("id", adjunto.id, System.Data.ParameterDirection.Input);
            oCn.AddParam("image", adjunto.image, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_VinculosInternacionales_Normalizar");
        }

        /// <summary>
        /// Has no parameters and returns the combo rows mapped into Basic.
        /// </summary>
        public static IList<Basic> GetComboVinculos()
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            return oCn.Select<Basic>(@"SP_Backend_VinculosInternacionales_GetComboVinculos");
        }

        /// <summary>
        /// Has no parameters. Every row the grid procedure returns is mapped into
        /// VinculosInternacionalesDTO.
        /// </summary>
        public static IList<VinculosInternacionalesDTO> ObtenerVinculosInternacionales()
        {
            ConnectionFunctions cn = new ConnectionFunctions();

            return cn.Select<VinculosInternacionalesDTO>(@"SP_Backend_VinculosInternacionales_GetGrillaVinculos");
        }
    }
}
