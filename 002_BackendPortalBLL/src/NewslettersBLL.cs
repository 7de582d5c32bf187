/*
 * Static facade over NewslettersDAL for grid rows, visibility, fetch by id, the area combo,
 * delete, create, edit and picture name. Every method returns the DAL result directly.
 */
using BackendPortal.DAL;
using BackendPortal.Models.DTO;
using BackendPortal.Models;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public static class NewslettersBLL
    {
        public static IList<NewsletterGrillaDTO> LlenarGrilla()
        {
            return NewslettersDAL.LlenarGrilla();
        }
        /// <summary>
        /// state is an int forwarded unchanged; its allowed values are decided by the data layer.
        /// </summary>
        public static int SetearVisible(int id, int state)
        {
            return NewslettersDAL.SetearVisible(id, state);
        }
        public static NewslettersAltaDTO GetNewsletterById(int id)
        {
            return NewslettersDAL.GetNewsletterById(id);
        }
        public static IList<Basic> LlenarComboArea()
        {
            return NewslettersDAL.LlenarComboArea();
        }
        public static int DeleteById(int id)
        {
            return NewslettersDAL.DeleteById(id);
        }
        /// <summary>
        /// Create and edit take the same DTO type that GetNewsletterById returns, so a loaded
        /// record can be edited and sent back.
        /// </summary>
        public static int CreateNewsletter(NewslettersAltaDTO n)
        {
            return NewslettersDAL.CreateNewsletter(n);
        }
        public static int EditNewsletter(NewslettersAltaDTO n)
        {
            return NewslettersDAL.EditNewsletter(n);
        }

        public static int NormalizarPicture(int Id, string newName)
        {
            return NewslettersDAL.NormalizarPicture(Id, newName);
        }
    }
}
