/*
 * Business-layer entry point for CV records and their tabbed sections (experience, education,
 * interview). Searches and all writes go to CVDAL, while single-row reads and per-CV lists go
 * through the inherited GetEntity lookup with a predicate on the entity. No validation or
 * transformation happens here, so arguments and results pass between callers and the data layer
 * unchanged. The search-driven reads all take a QBusquedaCV and return data, languages, education
 * and experience as separate lists.
 */
using System.Collections.Generic;
using System.Linq;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.DAL;

namespace BackendPortal.BLL
{
    public class CVBLL:BaseBLL
    {
        /// <summary>
        /// Returns whatever CVDAL.GetCVs builds from the search object; the filtering rules are
        /// applied there.
        /// </summary>
        public static IList<CVDatosDTO> GetCVs(QBusquedaCV busqueda) 
        {
            return CVDAL.GetCVs(busqueda);
        }

        /// <summary>
        /// Takes the whole DTO, not just its id, and returns the data layer's integer result
        /// untouched.
        /// </summary>
        public static int EliminarCV(CVDatosDTO CV) 
        {
            return CVDAL.EliminarCV(CV);
        }

        public static IList<CVIdiomaDTO> GetIdiomasByCVID(int idCV)
        {
            return CVDAL.GetIdiomasByCVID(idCV);
        }
        /// <summary>
        /// The four QBusquedaCV methods below each hand the same search object to a different CVDAL
        /// query, so one query object can drive all of them.
        /// </summary>
        public static IList<CVIdiomaDTO> GetIdiomasByQBusquedaCV(QBusquedaCV busqueda)
        {
            return CVDAL.GetIdiomasByQBusquedaCV(busqueda);
        }
        public static IList<CVEducacionDTO> GetEducacionByQBusquedaCV(QBusquedaCV busqueda)
        {
            return CVDAL.GetEducacionByQBusquedaCV(busqueda);
        }
        public static IList<CVExperienciaDTO> GetExperienciaByQBusquedaCV(QBusquedaCV busqueda)
        {
            return CVDAL.GetExperienciaByQBusquedaCV(busqueda);
        }
        public static IList<CVDatosDTO> GetDatosByQBusquedaCV(QBusquedaCV busqueda)
        {
            return CVDAL.GetDatosByQBusquedaCV(busqueda);
        }

        /// <summary>
        /// Yields the first CVDatos whose id equals idCV, mapped to the DTO, or the default value
        /// when no row matches, so callers must check for null.
        /// </summary>
        public static CVDatosDTO GetCVByID(int idCV)
        {
            return GetEntity<CVDatos, CVDatosDTO>(XX => XX.id == idCV).FirstOrDefault();
        }

        /// <summary>
        /// Insert and update both pass the DTO straight through, and the integer returned is
        /// whatever CVDAL reports.
        /// </summary>
        public static int InsertCV(CVDatosDTO CV)
        {
            return CVDAL.InsertCV(CV);
        }
        public static int UpdateCV(CVDatosDTO CV)
        {
            return CVDAL.UpdateCV(CV);
        }

        #region Tab 2: EXPERIENCIA        
        /// <summary>
        /// Reads experience rows by their cv_id foreign key through GetEntity, returning every row
        /// that matches idCV.
        /// </summary>
        public static IList<CVExperienciaDTO> GetExperienciasByCVID(int idCV)
        {
            return GetEntity<CVExperiencia, CVExperienciaDTO>(experiencia => experiencia.cv_id == idCV);
        }
        public static CVExperienciaDTO GetExperienciaByID(int idExperiencia)
        {
            return GetEntity<CVExperiencia, CVExperienciaDTO>(experiencia => experiencia.id==idExperiencia).FirstOrDefault();
        }

        /// <summary>
        /// Experience, education and interview inserts return bool while their updates return int,
        /// both taken as-is from CVDAL.
        /// </summary>
        public static bool InsertExperiencia(CVExperienciaDTO experiencia)
        {
            return CVDAL.InsertExperiencia(experiencia);
        }

        public static int UpdateExperiencia(CVExperienciaDTO experiencia)
        {
            return CVDAL.UpdateExperiencia(experiencia);
        }
        #endregion

        #region Tab 3: EDUCACION        
        public static IList<CVEducacionDTO> GetEducacionByCVID(int idCV)
        {
            return GetEntity<CVEducacion, CVEducacionDTO>(Educacion => Educacion.cv_id == idCV);
        }
        public static CVEducacionDTO GetEducacionByID(int idEducacion)
        {
            return GetEntity<CVEducacion, CVEducacionDTO>(Educacion => Educacion.id == idEducacion).FirstOrDefault();
        }

        public static bool InsertEducacion(CVEducacionDTO Educacion)
        {
            return CVDAL.InsertEducacion(Educacion);
        }

        public static int UpdateEducacion(CVEducacionDTO Educacion)
        {
            return CVDAL.UpdateEducacion(Educacion);
        }
        #endregion

        #region Tab 4: ENTREVISTA LABORAL
        /// <summary>
        /// Follows the same pattern as the experience and education tabs: a list by cv_id and a
        /// single row by id through GetEntity, with writes through CVDAL.
        /// </summary>
        public static IList<CVEntrevistaDTO> GetEntrevistaByCVID(int idCV)
        {
            return GetEntity<CVEntrevista, CVEntrevistaDTO>(entrevista => entrevista.cv_id == idCV);
        }
        public static CVEntrevistaDTO GetEntrevistaByID(int idEntrevista)
        {
            return GetEntity<CVEntrevista, CVEntrevistaDTO>(entrevista => entrevista.id == idEntrevista).FirstOrDefault();
        }

        public static bool InsertEntrevista(CVEntrevistaDTO entrevista)
        {
            return CVDAL.InsertEntrevista(entrevista);
        }

        public static int UpdateEntrevista(CVEntrevistaDTO entrevista)
        {
            return CVDAL.UpdateEntrevista(entrevista);
        }
        #endregion
          
    }
}
