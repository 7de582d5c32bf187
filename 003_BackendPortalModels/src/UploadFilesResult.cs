/*
 * Plain result record for an uploaded file: Name, Length, Type, DocumentoId and NewLink.
 */
using System;

namespace BackendPortal.Models
{
    public class UploadFilesResult
    {
        public string Name { get; set; }
        public int Length { get; set; }
        public string Type { get; set; }
        public int DocumentoId { get; set; }
        public string NewLink { get; set; }
    }
}
