/*
 * Reads and writes newsletter records through stored procedures, one procedure per operation. Each
 * method builds a fresh ConnectionFunctions, adds any input parameters to it and then makes a
 * single Select, Insert or Update call, so parameters never carry over between calls. Create and
 * Edit hand the whole NewslettersAltaDTO to the generic Insert<T> and Update<T> rather than adding
 * parameters one at a time.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;
using System.Linq;

namespace BackendPortal.DAL
{
    public static class NewslettersDAL
    {
        public static IList<NewsletterGrillaDTO> LlenarGrilla()
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

            return cf.Select<NewsletterGrillaDTO>("SP_Backend_Newsletters_GetGrillaNewsletters");
        }

        public static int SetearVisible(int id, int state)
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

            // State is an int, so the caller decides which values mean visible or hidden; it goes
            // to the procedure unchanged alongside the Id.
            cf.AddParam("Id", id, System.Data.ParameterDirection.Input);
            cf.AddParam("State", state, System.Data.ParameterDirection.Input);
            return cf.Update("SP_Backend_Newsletters_SetVisible");
        }

        public static NewslettersAltaDTO GetNewsletterById(int id)
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

            cf.AddParam("Id", id, System.Data.ParameterDirection.Input);

            // Only the first row is kept; if the procedure returns no row, FirstOrDefault gives
            // the default value, which is null for a class.
            return cf.Select<NewslettersAltaDTO>("SP_Backend_Newsletters_GetById").FirstOrDefault();

        }

        public static IList<Basic> LlenarComboArea()
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

            return cf.Select<Basic>("SP_Backend_Newsletters_GetComboArea");
        }

        public static int DeleteById(int id)
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

            cf.AddParam("Id", id, System.Data.ParameterDirection.Input);

            return cf.Update("SP_Backend_Newsletters_DeleteById");
        }

        public static int CreateNewsletter(NewslettersAltaDTO n)
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

         
            // There are no AddParam calls here: the DTO object itself is passed to Insert<T>, and
            // its int result is returned.
            return  cf.Insert<NewslettersAltaDTO>("SP_Backend_Newsletters_CreateNewsletter", n);
        }
         
        public static int EditNewsletter(NewslettersAltaDTO n)
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();

            return cf.Update<NewslettersAltaDTO>("SP_Backend_Newsletters_EditNewsletter", n);
        }

        public static int NormalizarPicture(int Id, string newName)
        {
            SQLDBConnection.ConnectionFunctions cf = new SQLDBConnection.ConnectionFunctions();
            cf.AddParam("Id", Id, System.Data.ParameterDirection.Input);
            // The new image name is bound under the lower-case parameter name newName, next to the
            // record Id.
            cf.AddParam("newName", newName, System.Data.ParameterDirection.Input);
            return cf.Update("SP_Backend_Newsletters_SetImageName");
        }

    }



}
