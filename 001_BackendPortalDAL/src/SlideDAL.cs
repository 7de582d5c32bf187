/*
 * Writes slide records through stored procedures: insert, update, delete and an image rename. Each
 * runs on a fresh ConnectionFunctions with named parameters taken from a SlideDTO or from plain
 * arguments. The insert returns the value read through ReturnValue, and the other three return
 * Update's int result.
 */
using System;
using SQLDBConnection;
using BackendPortal.Models.DTO;
using System.Data;
using BackendPortal.Models;



namespace BackendPortal.DAL
{
    public class SlideDAL
    {
        /// <summary>
        /// Only id and UsuarioEdicion are read from the DTO, so its other fields can be left empty.
        /// </summary>
        public static int EliminarSlide(SlideDTO slide)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("SlideID", slide.id, ParameterDirection.Input);
            CF.AddParam("UsuarioEdicion", slide.UsuarioEdicion, ParameterDirection.Input);
            return CF.Update("SP_Backend_Slide_DeleteByID", null);
        }

        public static int InsertSlide(SlideDTO slide)
        {

            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("Image", slide.image, ParameterDirection.Input);
            CF.AddParam("Link", slide.link, ParameterDirection.Input);
            // Orden is passed through as given; nothing here checks it against the order of other
            // slides.
            CF.AddParam("Orden", slide.Orden, ParameterDirection.Input);
            CF.AddParam("Panel_color", slide.panel_color, ParameterDirection.Input);
            CF.AddParam("Section_name", slide.section_name, ParameterDirection.Input);
            CF.AddParam("Title_en", slide.title_en, ParameterDirection.Input);
            CF.AddParam("Title_es", slide.title_es, ParameterDirection.Input);
            CF.AddParam("Header_es", slide.header_es, ParameterDirection.Input);
            CF.AddParam("Header_en", slide.header_en, ParameterDirection.Input);
            CF.AddParam("UsuarioAlta", slide.UsuarioAlta, ParameterDirection.Input);

            // Declared for the procedure's signature; the method returns its value through
            // ReturnValue.
            CF.AddParam("RetParam", 0, ParameterDirection.Output);

            CF.Insert("SP_Backend_Slide_Insert", null);
            return  (int)CF.ReturnValue;
        }


        /// <summary>
        /// Sends the same fields as InsertSlide, but with UsuarioEdicion in place of UsuarioAlta
        /// and SlideID to pick the row. No RetParam is declared, and the result comes from Update
        /// rather than ReturnValue.
        /// </summary>
        public static int UpdateSlide(SlideDTO slide)
        {
            ConnectionFunctions CF = new ConnectionFunctions();

            CF.AddParam("Image", slide.image, ParameterDirection.Input);
            CF.AddParam("Link", slide.link, ParameterDirection.Input);
            CF.AddParam("Orden", slide.Orden, ParameterDirection.Input);
            CF.AddParam("Panel_color", slide.panel_color, ParameterDirection.Input);
            CF.AddParam("Section_name", slide.section_name, ParameterDirection.Input);
            CF.AddParam("Title_en", slide.title_en, ParameterDirection.Input);
            CF.AddParam("Title_es", slide.title_es, ParameterDirection.Input);
            CF.AddParam("Header_es", slide.header_es, ParameterDirection.Input);
            CF.AddParam("Header_en", slide.header_en, ParameterDirection.Input);
            CF.AddParam("UsuarioEdicion", slide.UsuarioEdicion, ParameterDirection.Input);
            CF.AddParam("SlideID", slide.id, ParameterDirection.Input);


            return CF.Update("SP_Backend_Slide_Update", null);
        }

        /// <summary>
        /// Sends only the slide ID and the new image name, with no editing user, unlike the other
        /// slide writes.
        /// </summary>
        public static int NormalizarImagen(Int32 idSlide, string nuevoNombre)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("SlideID", idSlide, ParameterDirection.Input);
            CF.AddParam("Imagen", nuevoNombre, ParameterDirection.Input);
            return CF.Update("SP_Backend_Slide_Imagen_Normalizar", null);

        }

    }
}
