using System.Collections.Generic;
using System.Web;

namespace BackendPortal.Common
{
    /// <summary>
    /// Base class that we use for coping data from one to the another action.
    /// </summary>
    public class UploadImage : RedimensionImage
    {

        /// <summary>
        /// Original file
        /// </summary>
        public HttpPostedFileBase ImagenUpload { get; set; }

        /// <summary>
        /// These members hide the base ones rather than override them, so code holding the object
        /// as RedimensionImage reads and writes the base values, not these.
        /// </summary>
        public new int Id { get; set; }

        public new IList<int> Widths { get; set; }

        public new int Quality { get; set; }

        public new int Height { get; set; }

        public new string Format { get; set; }

        public new string DirectoryName { get; set; }

    }
}
