/*
 * Maps the two history text columns of website_sitemisc, the table AvisoLegal also maps, on top of
 * what Varios provides, and accepts markup in both. Basic and BasicS are serializable
 * id-and-description pairs. They differ only in the key type: a nullable int in Basic and text in
 * BasicS.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.Web.Script.Serialization;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad Historia que representa la tabla website_sitemisc de nuestra BD
    /// </summary>
    [Serializable] 
    [Table(Name = "website_sitemisc")]
    public class Historia : Varios
    {
        [AllowHtmlAttribute]
        [Column(Name = "Historia_es")]
        public string historia_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Historia_en")]
        public string historia_en { get; set; }  
    }

    [Serializable] 
    public class Basic
    {
        [Column(Name = "Id")]
        public int? Id { get; set; }

        [Column(Name = "Descripcion")]
        public string Descripcion { get; set; }
    }

    [Serializable] 
    public class BasicS
    {
        [Column(Name = "Id")]
        public string Id { get; set; }

        [Column(Name = "Descripcion")]
        public string Descripcion { get; set; }
    }
}
