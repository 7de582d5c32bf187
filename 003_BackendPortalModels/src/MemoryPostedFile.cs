using System;
using System.Collections.Generic;
using System.Web;
using System.IO;

namespace BackendPortal.Models
{
    /// <summary>
    /// Memory posted file.
    /// </summary>
    public class MemoryPostedFile : HttpPostedFileBase
    {
        /// <summary>
        /// Bytes de archivo.
        /// </summary>
        private readonly byte[] fileBytes;

        /// <summary>
        /// Nombre de archivo.
        /// </summary>
        private readonly string fileName;

        /// <summary>
        /// Input stream.
        /// </summary>
        private Stream inputStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryPostedFile" /> class.
        /// </summary>
        /// <param name="fileBytes">Bytes de archivo.</param>
        /// <param name="fileName">Nombre de archivo.</param>
        public MemoryPostedFile(byte[] fileBytes, string fileName = null)
        {
            // The array is kept as is, not copied, so later changes to it show through the stream
            // and ContentLength.
            this.fileBytes = fileBytes;
            this.fileName = fileName;
            // One stream is shared by all readers; SaveAs rewinds it, so it always writes the
            // whole file.
            this.inputStream = new MemoryStream(fileBytes);
        }

        /// <summary>
        /// Obtiene tamaño de archivo.
        /// </summary>
        public override int ContentLength => fileBytes.Length;
        /// <summary>
        /// Obtiene nombre de archivo.
        /// </summary>
        public override string FileName => fileName;

        /// <summary>
        /// Obtiene una memory stream.
        /// </summary>
        public override Stream InputStream => inputStream;

        /// <summary>
        /// Guarda un archivo.
        /// </summary>
        /// <param name="filename">Nombre de archivo a guardar.</param>
        public override void SaveAs(string filename)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (var file = new FileStream(filename, FileMode.Create, System.IO.FileAccess.Write))
            {
                this.InputStream.Position = 0;
                this.InputStream.CopyTo(file);
            }
        }
    }
}
