/*
 * Reads slides through the inherited GetEntity lookup and writes them through SlideDAL.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;
using System.Linq;

namespace BackendPortal.BLL
{
    public class SlideBLL : BaseBLL
    {
        /// <summary>
        /// Returns the first Slide with this id mapped to a DTO, or the default value when none
        /// matches; Activo is not checked.
        /// </summary>
        public static SlideDTO GetSlideByID(int idSlide)
        {
            return GetEntity<Slide, SlideDTO>(slide => slide.id == idSlide).FirstOrDefault();
        }

        /// <summary>
        /// Keeps only slides whose Activo is true, so an inactive slide is missing from this list
        /// but can still be reached through GetSlideByID.
        /// </summary>
        public static IList<SlideDTO> GetSlides()
        {
            return GetEntity<Slide, SlideDTO>(slide => slide.Activo == true);

        }

        public static int EliminarSlide(SlideDTO slide)
        {
           return SlideDAL.EliminarSlide(slide);
        }

        public static int InsertSlide(SlideDTO slide)
        {
            return SlideDAL.InsertSlide(slide);
        }

        public static int UpdateSlide(SlideDTO slide)
        {
            return SlideDAL.UpdateSlide(slide);
        }

        public static int NormalizarImagen(int idSlide, string nuevoNombre)
        {
            return SlideDAL.NormalizarImagen(idSlide, nuevoNombre);
        }
    }
}
