using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System.Collections.Generic;
using System.Linq;

namespace BackendPortal.DAL
{
    /// <summary>
    /// Data access for staff profiles; each method uses its own ConnectionFunctions and stored
    /// procedure.
    /// </summary>
    public class ProfesionalDAL
    {
        /// <summary>
        /// Eliminar Profesional de la base de datos
        /// </summary>
        /// <param name="profesional">Pofesional a borrar</param>
        /// <returns>Cantidad de filas afectadas</returns>
        public static int EliminarProfesional(ProfesionalDTO profesional)
        {
            var connFunctions = new ConnectionFunctions();
            // Only id and UsuarioEdicion are read from the DTO, so a partly filled profile is
            // enough for a delete.
            connFunctions.AddParam("ProfesionalID", profesional.id);
            connFunctions.AddParam("UsuarioEdicion", profesional.UsuarioEdicion);
            return connFunctions.Update("SP_Backend_Profesional_DeleteByID");
        }

        /// <summary>
        /// Obtener Idiomas para el combo
        /// </summary>
        /// <returns>Lista de idiomas</returns>
        public static IList<Basic> ObtenerIdiomas()
        {
            var connFunctions = new ConnectionFunctions();
            return connFunctions.Select<Basic>("SP_Backend_Profesional_ComboIdiomas_Get");
        }

        /// <summary>
        /// Lists the publications a professional authors, so they can be checked before the profile
        /// is changed or removed.
        /// </summary>
        public static IList<CheckPublicacionesDTO> ChequearPublicacionesAutor(int profId)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("IdProfesional", profId);
            return connFunctions.Select<CheckPublicacionesDTO>("SP_Backend_Profesional_ChequearPublicacionesAutor");
        }

        /// <summary>
        /// Obtener Pofesionales para el combo
        /// </summary>
        /// <returns>Lista de profesionales</returns>
        public static IList<Basic> ObtenerProfesionales()
        {
            var connFunctions = new ConnectionFunctions();
            return connFunctions.Select<Basic>("SP_Backend_Profesional_ComboProfesionales_Get");
        }

        /// <summary>
        /// Guardar Profesional en la base de datos
        /// </summary>
        /// <param name="profesional">Profesional a guardar</param>
        /// <returns>Id del Profesional guardado</returns>
        public static int InsertProfesional(ProfesionalDTO profesional)
        {
            // Insert and update send the same fields; a new field must be added to both, and to
            // both procedures.
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("AreasPracticas", profesional.AreasPracticas);
            // CV, CV_en and CV_es are three separate values, and each one is stored.
            connFunctions.AddParam("CV", profesional.cv);
            connFunctions.AddParam("CV_en", profesional.cv_en);
            connFunctions.AddParam("CV_es", profesional.cv_es);
            connFunctions.AddParam("Email", profesional.email);
            connFunctions.AddParam("FechaEntrada", profesional.entry_date);
            connFunctions.AddParam("Nombre", profesional.first_name);
            connFunctions.AddParam("Genero", profesional.gender);
            connFunctions.AddParam("Idiomas", profesional.Idiomas);
            connFunctions.AddParam("Iniciales", profesional.initials);
            connFunctions.AddParam("Rol", profesional.kind);
            connFunctions.AddParam("Apellido", profesional.last_name);
            connFunctions.AddParam("Telefono", profesional.phone);
            connFunctions.AddParam("Foto", profesional.picture);
            connFunctions.AddParam("VCard", profesional.vcard);
            connFunctions.AddParam("Orden", profesional.view_order);
            connFunctions.AddParam("Slug", profesional.slug);
            connFunctions.AddParam("LinkedIn", profesional.LinkedIn);
            connFunctions.AddParam("UsuarioAlta", profesional.UsuarioAlta);
            connFunctions.AddParam("Cargo", profesional.Cargo);
            connFunctions.AddParam("Empresa", profesional.Empresa);
            connFunctions.AddParam("LinkPersonal", profesional.LinkPersonal);
            // Unlike the podcast insert, the new id is not a selected scalar here but comes from
            // ReturnValue after the call.
            connFunctions.AddParam("RetParam", 0, System.Data.ParameterDirection.Output);
            connFunctions.Insert("SP_Backend_Profesional_Insert");
            
            // The cast fails if ReturnValue is null or not a boxed int, so the procedure must
            // always return an integer.
            return (int)connFunctions.ReturnValue;
        }

        /// <summary>
        /// Actualizar registro en la base de datos
        /// </summary>
        /// <param name="profesional">Profesional con datos actualizados</param>
        /// <returns>Resultado de la actualizacion</returns>
        public static int UpdateProfesional(ProfesionalDTO profesional)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("AreasPracticas", profesional.AreasPracticas);
            connFunctions.AddParam("CV", profesional.cv);
            connFunctions.AddParam("CV_en", profesional.cv_en);
            connFunctions.AddParam("CV_es", profesional.cv_es);
            connFunctions.AddParam("Email", profesional.email);
            connFunctions.AddParam("FechaEntrada", profesional.entry_date);
            connFunctions.AddParam("Nombre", profesional.first_name);
            connFunctions.AddParam("Genero", profesional.gender);
            connFunctions.AddParam("Idiomas", profesional.Idiomas);
            connFunctions.AddParam("Iniciales", profesional.initials);
            connFunctions.AddParam("Rol", profesional.kind);
            connFunctions.AddParam("Apellido", profesional.last_name);
            connFunctions.AddParam("Telefono", profesional.phone);
            connFunctions.AddParam("Foto", profesional.picture);
            connFunctions.AddParam("VCard", profesional.vcard);
            connFunctions.AddParam("Orden", profesional.view_order);
            connFunctions.AddParam("Slug", profesional.slug);
            connFunctions.AddParam("LinkedIn", profesional.LinkedIn);
            connFunctions.AddParam("UsuarioEdicion", profesional.UsuarioEdicion);
            // ProfesionalID picks the row to update; the field values overwrite the stored ones.
            connFunctions.AddParam("ProfesionalID", profesional.id);
            connFunctions.AddParam("Cargo", profesional.Cargo);
            connFunctions.AddParam("Empresa", profesional.Empresa);
            connFunctions.AddParam("LinkPersonal", profesional.LinkPersonal);
            return connFunctions.Update("SP_Backend_Profesional_Update");
        }

        /// <summary>
        /// Modificar el nombre de la imagen de la foto del profesional cuando se hace refactoring
        /// </summary>
        /// <param name="idProfesional">Id del profesional</param>
        /// <param name="nuevoNombre">Nuevo nombre del archivo</param>
        /// <returns>Numero de filas afectadas</returns>
        public static int NormalizarPicture(int idProfesional, string nuevoNombre)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("ProfesionalID", idProfesional);
            connFunctions.AddParam("Picture", nuevoNombre);
            return connFunctions.Update("SP_Backend_Profesional_Picture_Normalizar");
        }
        
        /// <summary>
        /// Modificar el nombre de la imagen de la VCard del profesional cuando se hace refactoring
        /// </summary>
        /// <param name="idProfesional">Id del profesional</param>
        /// <param name="nuevoNombre">Nuevo nombre del archivo</param>
        /// <returns>Numero de filas afectadas</returns>
        public static int NormalizarVCard(int idProfesional, string nuevoNombre)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("ProfesionalID", idProfesional);
            connFunctions.AddParam("VCard", nuevoNombre);
            return connFunctions.Update("SP_Backend_Profesional_VCard_Normalizar");
        }

        /// <summary>
        /// Habilitar/Deshabilitar Profesional
        /// </summary>
        /// <param name="idProfesional">Id del profesional</param>
        /// <param name="habilitado">Indica si el profesional queda habilitado</param>
        /// <returns>Numero de filas afectadas</returns>
        public static int HabilitarProfesional(int idProfesional, int habilitado)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("ProfesionalID", idProfesional);
            // habilitado is an int, so the procedure sets which values mean enabled.
            connFunctions.AddParam("Habilitado", habilitado);
            return connFunctions.Update("SP_Backend_Profesional_Habilitar");
        }

        /// <summary>
        /// Recuperar Profesional por Id
        /// </summary>
        /// <param name="idProfesional">Id del profesional</param>
        /// <returns>Objeto de tipo Profesional con la info de la base de datos</returns>
        public static BackendPortal.Models.DTO.ProfesionalDTO GetProfesionalByID(int idProfesional)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("ProfesionalID", idProfesional);
            // Returns null when no professional has that id.
            return connFunctions.Select<ProfesionalDTO>("SP_Backend_Profesional_GetByID").FirstOrDefault();
        }

        /// <summary>
        /// Obtener speakers para el combo
        /// </summary>
        /// <returns>Lista de profesionales</returns>
        public static IList<Basic> GetSpeakers()
        {
            var connFunctions = new ConnectionFunctions();
            return connFunctions.Select<Basic>("SP_Backend_Profesional_GetSpeakersCombo");
        }

    }
}
