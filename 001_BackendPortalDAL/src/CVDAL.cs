/*
 * Reads and writes CV records and their language, education, work-experience and interview rows
 * through named stored procedures. Every method follows one shape: build a new
 * ConnectionFunctions, register each value with AddParam under the procedure's parameter name,
 * then run the procedure by name with Select, Insert or Update and hand back what that call
 * yields. Each method owns its own connection object, so parameters added in one method are not
 * seen by another. DTO properties have English names and procedure parameters have Spanish ones,
 * so the AddParam lines are the only place where the two are matched.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace BackendPortal.DAL
{
    /// <summary>
    /// Has only static methods and no fields, so no call depends on an earlier one having run.
    /// </summary>
    public class CVDAL
    {
        /// <summary>
        /// Returns the CV list that matches the search filters. No defaulting or checking happens
        /// here: whatever QBusquedaCV holds, including null, is handed to AddParam, and how an
        /// empty filter is treated is decided by the procedure.
        /// </summary>
        public static IList<CVDatosDTO> GetCVs(QBusquedaCV busqueda)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Apellido", busqueda.Apellido, ParameterDirection.Input);
            Cnn.AddParam("Dni", busqueda.Dni, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);

            return Cnn.Select<CVDatosDTO>("SP_Backend_CV_Get", null);
        }

        /// <summary>
        /// Deletes a CV by id and records who made the change. Only id and UsuarioEdicion are read
        /// from the DTO, so a caller needs to fill just those two. It runs through Update, and the
        /// int that call returns is passed back as is.
        /// </summary>
        public static int EliminarCV(CVDatosDTO CV)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("CVID", CV.id, ParameterDirection.Input); ;
            Cnn.AddParam("UsuarioEdicion", CV.UsuarioEdicion, ParameterDirection.Input); ;
            return Cnn.Update("SP_Backend_CV_DeleteByID", null);
        }


        /// <summary>
        /// Lists the languages of one CV, selected by that CV's id alone.
        /// </summary>
        public static IList<CVIdiomaDTO> GetIdiomasByCVID(int idCV)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("CVID", idCV, ParameterDirection.Input); ;

            return Cnn.Select<CVIdiomaDTO>("SP_Backend_CV_Idioma_GetByCVID", null);
        }

        /// <summary>
        /// First of four export getters (languages, education, experience, base data) that send the
        /// same four filters as GetCVs. A filter added to QBusquedaCV has to be added to all five
        /// methods, or they will send different filters.
        /// </summary>
        public static IList<CVIdiomaDTO> GetIdiomasByQBusquedaCV(QBusquedaCV busqueda)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Apellido", busqueda.Apellido, ParameterDirection.Input);
            Cnn.AddParam("Dni", busqueda.Dni, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);

            return Cnn.Select<CVIdiomaDTO>("SP_Backend_CV_Idioma_Exportacion_Get", null);
        }

        /// <summary>
        /// Education rows for the same filter set, taken from the education export procedure.
        /// </summary>
        public static IList<CVEducacionDTO> GetEducacionByQBusquedaCV(QBusquedaCV busqueda)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Apellido", busqueda.Apellido, ParameterDirection.Input);
            Cnn.AddParam("Dni", busqueda.Dni, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);

            return Cnn.Select<CVEducacionDTO>("SP_Backend_CV_Educacion_Exportacion_Get", null);
        }

        public static IList<CVExperienciaDTO> GetExperienciaByQBusquedaCV(QBusquedaCV busqueda)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Apellido", busqueda.Apellido, ParameterDirection.Input);
            Cnn.AddParam("Dni", busqueda.Dni, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);

            return Cnn.Select<CVExperienciaDTO>("SP_Backend_CV_Experiencia_Exportacion_Get", null);
        }

        /// <summary>
        /// Returns CVDatosDTO rows like GetCVs, with the same filters, but from the export
        /// procedure.
        /// </summary>
        public static IList<CVDatosDTO> GetDatosByQBusquedaCV(QBusquedaCV busqueda)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Apellido", busqueda.Apellido, ParameterDirection.Input);
            Cnn.AddParam("Dni", busqueda.Dni, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);

            return Cnn.Select<CVDatosDTO>("SP_Backend_CV_Datos_Exportacion_Get", null);
        }


        /// <summary>
        /// Creates a CV and returns the int read from Cnn.ReturnValue after the insert. The bool
        /// from Insert is not used, so the caller gets only that int. Property and parameter names
        /// differ; for example, date is sent as Alta and zip_code as CodigoPostal.
        /// </summary>
        public static int InsertCV(CVDatosDTO CV)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("FechaNacimiento", CV.birth_date, ParameterDirection.Input);
            Cnn.AddParam("Pais", CV.country, ParameterDirection.Input);
            Cnn.AddParam("Alta", CV.date, ParameterDirection.Input);
            Cnn.AddParam("DNI", CV.dni, ParameterDirection.Input);
            Cnn.AddParam("Email", CV.email, ParameterDirection.Input);
            Cnn.AddParam("Nombre", CV.first_name, ParameterDirection.Input);
            Cnn.AddParam("Apellido", CV.last_name, ParameterDirection.Input);
            Cnn.AddParam("LinkedIn", CV.linkedin, ParameterDirection.Input);
            Cnn.AddParam("Telefono", CV.phone, ParameterDirection.Input);
            Cnn.AddParam("Referencia", CV.reference, ParameterDirection.Input);
            Cnn.AddParam("CodigoPostal", CV.zip_code, ParameterDirection.Input);
            Cnn.AddParam("UsuarioAlta", CV.UsuarioAlta, ParameterDirection.Input);
            // RetParam is registered as an output with a starting value of 0. It has to be added
            // before Insert runs the procedure.
            Cnn.AddParam("RetParam", 0, ParameterDirection.Output);
            Cnn.Insert("SP_Backend_CV_Datos_Insert", null);
            return (int)Cnn.ReturnValue;
        }


        /// <summary>
        /// Overwrites a CV's fields by id. It sends the same eleven data parameters as InsertCV,
        /// but with UsuarioEdicion in place of UsuarioAlta and with CVID as the target in place of
        /// an output parameter. The int from Update is returned unchanged.
        /// </summary>
        public static int UpdateCV(CVDatosDTO CV)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("FechaNacimiento", CV.birth_date, ParameterDirection.Input);
            Cnn.AddParam("Pais", CV.country, ParameterDirection.Input);
            Cnn.AddParam("Alta", CV.date, ParameterDirection.Input);
            Cnn.AddParam("DNI", CV.dni, ParameterDirection.Input);
            Cnn.AddParam("Email", CV.email, ParameterDirection.Input);
            Cnn.AddParam("Nombre", CV.first_name, ParameterDirection.Input);
            Cnn.AddParam("Apellido", CV.last_name, ParameterDirection.Input);
            Cnn.AddParam("LinkedIn", CV.linkedin, ParameterDirection.Input);
            Cnn.AddParam("Telefono", CV.phone, ParameterDirection.Input);
            Cnn.AddParam("Referencia", CV.reference, ParameterDirection.Input);
            Cnn.AddParam("CodigoPostal", CV.zip_code, ParameterDirection.Input);
            Cnn.AddParam("UsuarioEdicion", CV.UsuarioEdicion, ParameterDirection.Input);
            Cnn.AddParam("CVID", CV.id, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_CV_Datos_Update", null);
        }


        /// <summary>
        /// Adds one work-experience row linked to a CV through cv_id and returns Insert's bool.
        /// Unlike InsertCV, it registers no output parameter, so no value comes back besides that
        /// bool.
        /// </summary>
        public static bool InsertExperiencia(CVExperienciaDTO experiencia)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Cargo", experiencia.charge, ParameterDirection.Input);
            Cnn.AddParam("Compania", experiencia.company, ParameterDirection.Input);
            Cnn.AddParam("Cv_id", experiencia.cv_id, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", experiencia.date_from, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", experiencia.date_to, ParameterDirection.Input);
            Cnn.AddParam("Descripcion", experiencia.description, ParameterDirection.Input);
            Cnn.AddParam("Ubicacion", experiencia.location, ParameterDirection.Input);
            Cnn.AddParam("UsuarioAlta", experiencia.UsuarioAlta, ParameterDirection.Input);

            return Cnn.Insert("SP_Backend_CV_Experiencia_Insert", null); ;
        }


        /// <summary>
        /// Updates the experience row selected by its own id, sent as ExperienciaID; cv_id is sent
        /// alongside it.
        /// </summary>
        public static int UpdateExperiencia(CVExperienciaDTO experiencia)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Cargo", experiencia.charge, ParameterDirection.Input);
            Cnn.AddParam("Compania", experiencia.company, ParameterDirection.Input);
            Cnn.AddParam("Cv_id", experiencia.cv_id, ParameterDirection.Input);
            Cnn.AddParam("FechaDesde", experiencia.date_from, ParameterDirection.Input);
            Cnn.AddParam("FechaHasta", experiencia.date_to, ParameterDirection.Input);
            Cnn.AddParam("Descripcion", experiencia.description, ParameterDirection.Input);
            Cnn.AddParam("Ubicacion", experiencia.location, ParameterDirection.Input);
            Cnn.AddParam("UsuarioEdicion", experiencia.UsuarioEdicion, ParameterDirection.Input);
            Cnn.AddParam("ExperienciaID", experiencia.id, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_CV_Experiencia_Update", null); ;
        }


        /// <summary>
        /// Adds an education row for the CV in cv_id, with entry_date and end_date sent as
        /// FechaEntrada and FechaFin. Returns the bool from Insert.
        /// </summary>
        public static bool InsertEducacion(CVEducacionDTO Educacion)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Instituto", Educacion.institute, ParameterDirection.Input);
            Cnn.AddParam("Titulo", Educacion.title, ParameterDirection.Input);
            Cnn.AddParam("Cv_id", Educacion.cv_id, ParameterDirection.Input);
            Cnn.AddParam("FechaEntrada", Educacion.entry_date, ParameterDirection.Input);
            Cnn.AddParam("FechaFin", Educacion.end_date, ParameterDirection.Input);
            Cnn.AddParam("Comentarios", Educacion.comments, ParameterDirection.Input);
            Cnn.AddParam("UsuarioAlta", Educacion.UsuarioAlta, ParameterDirection.Input);

            return Cnn.Insert("SP_Backend_CV_Educacion_Insert", null); ;
        }


        /// <summary>
        /// Updates the education row selected by EducacionID, sending the editing user in place of
        /// the creating one.
        /// </summary>
        public static int UpdateEducacion(CVEducacionDTO Educacion)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Instituto", Educacion.institute, ParameterDirection.Input);
            Cnn.AddParam("Titulo", Educacion.title, ParameterDirection.Input);
            Cnn.AddParam("Cv_id", Educacion.cv_id, ParameterDirection.Input);
            Cnn.AddParam("FechaEntrada", Educacion.entry_date, ParameterDirection.Input);
            Cnn.AddParam("FechaFin", Educacion.end_date, ParameterDirection.Input);
            Cnn.AddParam("Comentarios", Educacion.comments, ParameterDirection.Input);
            Cnn.AddParam("UsuarioEdicion", Educacion.UsuarioEdicion, ParameterDirection.Input);
            Cnn.AddParam("EducacionID", Educacion.id, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_CV_Educacion_Update", null); ;
        }
        

        /// <summary>
        /// Records an interview for the CV in cv_id with its date and comments, and returns
        /// Insert's bool.
        /// </summary>
        public static bool InsertEntrevista(CVEntrevistaDTO entrevista)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Comentarios", entrevista.comments, ParameterDirection.Input);
            Cnn.AddParam("Cv_id", entrevista.cv_id, ParameterDirection.Input);
            Cnn.AddParam("Fecha", entrevista.date, ParameterDirection.Input);
            Cnn.AddParam("UsuarioAlta", entrevista.UsuarioAlta, ParameterDirection.Input);

            return Cnn.Insert("SP_Backend_CV_Entrevista_Insert", null); ;
        }


        /// <summary>
        /// Updates the interview selected by EntrevistaID, sending the comments, the date, the CV
        /// id and the editing user. Returns Update's int.
        /// </summary>
        public static int UpdateEntrevista(CVEntrevistaDTO entrevista)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Comentarios", entrevista.comments, ParameterDirection.Input);
            Cnn.AddParam("CV_id", entrevista.cv_id, ParameterDirection.Input);
            Cnn.AddParam("Fecha", entrevista.date, ParameterDirection.Input);
            Cnn.AddParam("UsuarioEdicion", entrevista.UsuarioEdicion, ParameterDirection.Input);
            Cnn.AddParam("EntrevistaID", entrevista.id, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_CV_Entrevista_Update", null); ;
        }


    }
}
